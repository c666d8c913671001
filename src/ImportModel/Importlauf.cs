/*
 * Holds one import run: its database id, optional user, import file and date.
 */
using System;

namespace SolleFen.ImportModel
{
    public class Importlauf
    {
        public int ImportlaufId { get; set; }
        public int? UserId { get; set; }
        public string ImportFile { get; set; }
        public DateTime ImportDatum { get; set; }
    }
}

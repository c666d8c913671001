/*
 * Holds one delivery as settable properties with no logic. It has ids linking it to location,
 * provider, canton, import run and status, plus its year, the user working on it and since when,
 * and its first-import, last-import and deadline dates. An unassigned date stays
 * DateTime.MinValue.
 */
namespace SolleFen.ImportModel
{
    using System;

    public class SozTraegerLieferung
    {
        public int SozTraegerLieferungId { get; set; }
        public int StandortId { get; set; }
        public int SozialleistungstraegerId { get; set; }
        public int KantonId { get; set; }
        public int ImportlaufId { get; set; }
        public int LieferStatusId { get; set; }
        public int Jahr { get; set; }
        public int InArbeitUserId { get; set; }
        public DateTime InArbeitDatum { get; set; }
        public DateTime DatumErsterImport { get; set; }
        public DateTime DatumLetzterImport { get; set; }
        public DateTime DatumLieferfrist { get; set; }
    }
}

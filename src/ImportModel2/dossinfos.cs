/*
 * Declares dossinfos, an empty class with only a parameterless constructor.
 */
namespace SolleFen.ImportModel2 {
    public class dossinfos {
        public dossinfos() {
        }
    }
}

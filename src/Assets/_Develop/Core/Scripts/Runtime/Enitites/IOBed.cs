/*
 * A bed; IO_BED_9 is one of the ids the character's release filter accepts.
 */
namespace Core.Enitites {
  public class IOBed : IObject {
    public bool rightOriented;

    public override void Init() {
      id = ID.IO_BED_9;
    }
  }
}

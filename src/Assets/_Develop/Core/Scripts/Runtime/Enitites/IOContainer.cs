namespace Core.Enitites {
  // Takes an object released over it: holds it and lets it settle on its bottom.
  public class IOContainer : IOSimple {
    public override bool OnHandleInteractee(IObject interactee) {
      interactee.SetParent(this);
      interactee.DropTo(Bottom, transform.position.z - 0.01f);
      return true;
    }
  }
}

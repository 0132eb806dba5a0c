namespace Core.Enitites {
  // What holds other objects; IOBasket is one.
  public class IOContainer : IOSimple {
  }
}

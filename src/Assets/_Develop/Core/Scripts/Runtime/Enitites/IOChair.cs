/*
 * A chair: an IOSimple that adds no behaviour of its own.
 */
namespace Core.Enitites {
  public class IOChair : IOSimple {
  }
}

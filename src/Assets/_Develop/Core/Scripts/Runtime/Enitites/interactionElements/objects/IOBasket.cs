namespace Core.Enitites {
  public class IOBasket : IOContainer {
    public override void Init() {
      id = (int) InteractableId.Basket;
      // A released basket is handed only to these entity kinds. Other hits are skipped by the
      // release filter.
      onReleaseFilter.AddInteractors((int) InteractableId.BarChair
          , (int) InteractableId.Wall
          , (int) InteractableId.Crotch
          , (int) InteractableId.WaterTap
          , (int) InteractableId.Fridge
          , (int) InteractableId.Table
        );
    }
  }
}

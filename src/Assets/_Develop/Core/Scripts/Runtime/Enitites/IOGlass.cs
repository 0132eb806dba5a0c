/*
 * A mug that is released onto mug holders and whose liquid sprite takes a filler's colour, such as
 * IORotatingFiller's.
 */
using UnityEngine;

namespace Core.Enitites {
  public interface ILiquidFiller {
    Color GetLiquidColor();
  }

  public class IOGlass : IOSimple {
    public SpriteRenderer liquid;

    public override void Init() {
      base.Init();
      id = (int) InteractableId.Mug;
      onReleaseFilter.AddInteractors((int) InteractableId.MugHolder);
    }

    public void FillLiquid(ILiquidFiller filler) {
      // A null filler leaves the colour as it was.
      if (filler != null) liquid.color = filler.GetLiquidColor();
    }
  }
}

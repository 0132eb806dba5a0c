using System.Collections.Generic;

namespace Core.Enitites {
  // The ids of the entities an object may be released onto.
  public class IFilter {
    private readonly HashSet<int> interactors = new HashSet<int>();

    public void AddInteractors(params int[] ids) {
      interactors.UnionWith(ids);
    }

    public bool IsMatch(int id) {
      return interactors.Contains(id);
    }
  }
}

/*
 * Integer ids that entities compare through IFilter, plus a range test for character assets and an
 * enum of interactable ids.
 */
namespace Core.Enitites {
  // Entity ids; each name carries its value.
  public static class ID {
    public const int THERMOCOOL_4 = 4;
    public const int SOFT_DRINK_FOIL_5 = 5;
    public const int BOOT_7 = 7;
    public const int BRICK_8 = 8;
    public const int IO_BED_9 = 9;
    public const int IO_SPECIAL_22 = 22;
    public const int BOUNDARIES_26 = 26;
    public const int IO_TABLE_28 = 28;
    /// <summary>
    /// Shares 28 with IO_TABLE_28, so an id test cannot tell the two apart.
    /// </summary>
    public const int IO_GLASS_SHEET_28 = 28;
    public const int HORLICKS_29 = 29;
    public const int OVEN_35 = 35;
    public const int PLATE_36 = 36;
    public const int TV_39 = 39;
    public const int TV_REMOTE_40 = 40;
    public const int HAND_101 = 101;
    public const int BALLON_3006 = 3006;
    public const int IOPAPERPLATES_3012 = 3012;

    public static bool IsCharacterAsset(int id) {
      // Covers 100 to 199, which includes the character's id 100 and HAND_101.
      return id >= 100 && id < 200;
    }
  }

  /// <summary>
  /// Wall and Table repeat the values of THERMOCOOL_4 and IO_TABLE_28.
  /// </summary>
  public enum InteractableId {
    Wall = 4,
    Table = 28,
    MugHolder = 41,
    Mug = 42,
    Basket = 43,
    BarChair = 44,
    Crotch = 45,
    WaterTap = 46,
    Fridge = 47
  }
}

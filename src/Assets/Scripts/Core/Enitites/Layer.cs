namespace Core.Enitites
{
    /// <summary>
    /// Layer names kept as strings; the number in each constant name matches the number in its
    /// value.
    /// </summary>
    public class Layer
    {
        //The GameObject is affected by physics
        public const string INTERACTABLE_8 = "Layer_8";

        //The GameObject is not affected by physics, however can interact with Entity objects in down direction
        public const string TOUCHABLE_9 = "Layer_9";
    }
}

namespace PrincessCastle.Entity
{
    // A stand for cups: a teapot does not pour into a cup standing on it.
    public class IECupStand_Princess : IEShelf
    {
    }

    // A stand for cutlery.
    public class IECutleryStand_Princess : IEShelf
    {
    }
}

namespace Core.Enitites.Character_2
{
    public abstract class CharacterPart : IEntity
    {
        protected CharacterBehaviour character;

        /// <summary>
        /// Must run before the part uses character or iSystem; the system comes from the owning
        /// character.
        /// </summary>
        public virtual void ReInitialize(CharacterBehaviour character)
        {
            this.character = character;
            SetISystem(character.GetISystem());
        }

    }

}

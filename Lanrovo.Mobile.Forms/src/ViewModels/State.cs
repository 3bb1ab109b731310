namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// A US state as the address pickers list it: the name shown and the two-letter code stored
    /// on an Address.
    /// </summary>
    public class State
    {
        public State(string name, string code)
        {
            Name = name;
            Code = code;
        }

        public string Name { get; }

        /// <summary>
        /// Upper-case postal code, such as "TX".
        /// </summary>
        public string Code { get; }

        /// <summary>
        /// Pickers without a display binding show this.
        /// </summary>
        public override string ToString() => Name;
    }
}

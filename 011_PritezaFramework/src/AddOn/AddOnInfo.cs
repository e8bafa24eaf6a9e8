namespace Priteza.Framework.AddOn
{
    using System;

    /// <summary>
    /// Contains information about Add-on: ID, name, version and activation code
    /// </summary>
    public class AddOnInfo
    {        
        private string activationCode;

        /// <param name="id">Unique is of an add-on must be greater that zero</param>        
        /// <param name="name"></param>
        /// <param name="version"></param>
        /// <param name="activationCode">Activation code</param>        
        /// <param name="magicNumbers">[4] --  four random bytes that are used for encryption; Must always be 4 bytes!</param>
        /// <param name="swapIndex">[0, 23]</param>
        public AddOnInfo(uint id, string name, string version, string activationCode, byte[] magicNumbers, int swapIndex, 
            bool isHidden, bool requireCheckDongleSN)
        {
            // Exactly 4 bytes are required. A null or wrongly sized array fails before any field
            // is set.
            if (magicNumbers == null || magicNumbers.Length != 4)
            {
                throw new ArgumentOutOfRangeException("", "Must be 4 bytes!");
            }

            // The allowed range is 0 to 23, matching the constructor documentation.
            if (swapIndex < 0 || swapIndex >= 24)
            {
                throw new IndexOutOfRangeException("");
            }

            this.ID = id;
            this.Name = name;
            this.Version = version;
            this.activationCode = activationCode;
            this.MagicNumbers = magicNumbers;
            this.SwapIndex = swapIndex;
            this.IsHidden = isHidden;
            this.RequireCheckDongleSN = requireCheckDongleSN;
        }

        public event ChangeActivationCodeHandler OnChangeActivationCode;

        public delegate void ChangeActivationCodeHandler(string code);

        public uint ID { get; private set; }

        public string Name { get; private set; }

        public string Version { get; private set; }

        /// <summary>
        /// Setting this always raises OnChangeActivationCode, even when the value has not changed.
        /// </summary>
        public string ActivationCode
        {
            get
            {
                return activationCode;
            }
            set
            {
                activationCode = value;
                if (OnChangeActivationCode != null)                
                    OnChangeActivationCode(activationCode);                
            }
        }

		public byte[] MagicNumbers { get; private set; }

		public int SwapIndex { get; private set; }

		public bool IsHidden { get; private set; }

		public bool RequireCheckDongleSN { get; private set; }

		/// <summary>
		/// Stores a value indicating whether the expiration dialog of the give add-on was shown or not,
		/// since the expiration dialog only should appear once per add-on, but, it shouldn't appear 
		/// in every single time the IsAllowed routine was called.
		/// </summary>
		public bool ExpirationDialogShown { get; set; }

        /// <summary>
        /// Count of possible kitchen databases associated with this add-on
        /// </summary>
        public int AmountAllowedKitchenDatabases { get; internal set; }
	}
}

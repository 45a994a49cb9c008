namespace Draberix.Framework.Core
{
    using Draberix.Framework.Core.TestTools;
    using System;
using System.Text;

    /// <summary>
    /// This class has the functionality to store a key and its related value.
    /// It is widely use in DRABERIX Framework to manage several tables, components
    /// and classes.
    /// </summary>
    [System.Serializable()]
    public class KeyPair<TKey, TValue>
    {
        /// <summary>
        /// Self Key
        /// </summary>
        private TKey tKey;

        /// <summary>
        /// Self data value
        /// </summary>
        private TValue tValue;

        /// <summary>
        /// Gets or sets the key used to ToString
        /// </summary>
        /// <value>The ToString key.</value>
        private string toStringSeparator;

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        public TKey Key { 
            get 
            {
                return this.tKey;
            }

            set 
            {
                this.tKey = value;
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public TValue Value {
            get 
            {
                return this.tValue;
            }
            set 
            {
                this.tValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the key used to ToString
        /// </summary>
        /// <value>The ToString key.</value>
        public string ToStringSeparator
        {
            get
            {
                return this.toStringSeparator;
            }

            set
            {
                this.toStringSeparator = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyPair&lt;TKey, TValue&gt;"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public KeyPair(TKey key, TValue value)
        {
            this.tKey = key;
            this.tValue = value;
            // Default separator for ToString; both constructors set it, so it is never null unless
            // a caller assigns null.
            this.toStringSeparator = "|";
        }

        /// <summary>
        /// Parameterless constructor leaves key and value at their default values.
        /// </summary>
        public KeyPair()
        {
            this.toStringSeparator = "|";
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        [DraberixTestMethod()]
        public override string ToString()
        {
            StringBuilder data = new StringBuilder();
            // A null key appends nothing, because Convert.ToString of a null object gives an empty
            // string.
            data.Append(Convert.ToString(this.tKey));
            data.Append(this.ToStringSeparator);
            // A null value prints as the text null, unlike a null key. Example: key 5 and a null
            // value give 5|null; key 5 and value abc give 5|abc.
            string valString = "null";
            if (this.tValue != null)
                valString = Convert.ToString(this.tValue);
            data.Append(valString);
            return data.ToString();
        }
    }
}

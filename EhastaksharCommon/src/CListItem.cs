/*
 * Holds one list entry: the text shown to the user, a separate data value, one extra string, and
 * any attached object. ToString returns the display text, so a control that renders items through
 * ToString shows DisplayValue while code reads DataValue or the other fields.
 */
namespace EhastaksharCommon
{
    public class CListItem
    {
        private string mstrDisplayValue;
        private string mstrDataValue;
        private string mstrCustomValue1;
        private object mobjUserData;

        /// <summary>
        /// A fresh item returns empty strings rather than null until a setter assigns something
        /// else, and UserData starts as null.
        /// </summary>
        public CListItem()
        {
            this.mstrDisplayValue = "";
            this.mstrDataValue = "";
            this.mstrCustomValue1 = "";
            this.mobjUserData = null;
        }
        public CListItem(string p_vstrDisplayValue, string p_vstrDataValue)
        {
            this.mstrDisplayValue = p_vstrDisplayValue;
            this.mstrDataValue = p_vstrDataValue;
            this.mstrCustomValue1 = "";
            this.mobjUserData = null;
        }
        /// <summary>
        /// Only this constructor sets CustomValue1; the other two leave it empty.
        /// </summary>
        public CListItem(string p_vstrDisplayValue, string p_vstrDataValue, string p_vstrCustomValue1)
        {
            this.mstrDisplayValue = p_vstrDisplayValue;
            this.mstrDataValue = p_vstrDataValue;
            this.mstrCustomValue1 = p_vstrCustomValue1;
            this.mobjUserData = null;
        }

        /// <summary>
        /// Returns null if DisplayValue was set to null.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayValue;
        }

        public string DisplayValue
        {
            get { return this.mstrDisplayValue; }
            set { this.mstrDisplayValue = value; }
        }
        public string DataValue
        {
            get { return this.mstrDataValue; }
            set { this.mstrDataValue = value; }
        }
        public string CustomValue1
        {
            get { return this.mstrCustomValue1; }
            set { this.mstrCustomValue1 = value; }
        }
        public object UserData
        {
            get { return this.mobjUserData; }
            set { this.mobjUserData = value; }
        }
    }
}

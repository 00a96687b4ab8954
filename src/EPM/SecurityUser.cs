/*
 * A searchable, comparable xObject holding a security user's fields, filled from CSV through
 * SecurityUserMap. Every property except Password reads through ValueString or ValueBoolean and
 * writes through SetData. The key for each value is derived at run time from the accessor's own
 * name. Password alone is an ordinary auto-property.
 */
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class SecurityUser : xObject
    {
        public string UserId
        {
            // Inside this getter the current method is named get_UserId, and Remove(0, 4) strips
            // the four-character prefix to leave the key UserId. The setter strips set_ the same
            // way, so both accessors share one key, and renaming the property renames its stored
            // key too.
            get { return this.ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        public string Provider
        {
            get { return this.ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        public string LoginName
        {
            get { return this.ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        public string FirstName
        {
            get { return this.ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        public string LastName
        {
            get { return this.ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        public string Description
        {
            get { return this.ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        public string Email
        {
            get { return this.ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        public string InternalId
        {
            get { return this.ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        /// <summary>
        /// Unlike its neighbours, Password lives in its own auto-property field and is never passed
        /// to SetData, so it is stored under no key.
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Active is declared as a string, so the value is handed to SetData as text rather than as
        /// a bool.
        /// </summary>
        public string Active
        {
            get { return this.ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// Same name-derived pattern on one line: the key becomes IsInvalid and is read back
        /// through ValueBoolean.
        /// </summary>
        public bool IsInvalid { get { return this.ValueBoolean(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { this.SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
    }
}

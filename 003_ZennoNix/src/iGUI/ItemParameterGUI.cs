/*
 * Holds a label for an item parameter as text, as a currency icon, or as both; each
 * single-argument constructor leaves the other part null.
 */
namespace iGUI
{
    public class ItemParameterGUI
    {
        public ItemParameterGUI(string text) : this(text, null)
        {
        }

        public ItemParameterGUI(Currency icon) : this(null, icon)
        {

        }

        public ItemParameterGUI(string text, Currency? icon)
        {
            this.Text = text;
            this.Icon = icon;
        }

        public string Text { get; private set; }

        public Currency? Icon { get; private set; }
    }
}

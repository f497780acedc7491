// PLACEHOLDER (compile-only skeleton, to be replaced)
using System.Drawing;
namespace ZalbeRel.Properties
{
    internal class Resources
    {
        internal static Bitmap PasswordHidden { get { return new Bitmap(16, 16); } }
        internal static Bitmap PasswordShown { get { return new Bitmap(16, 16); } }
        internal static Bitmap clear { get { return new Bitmap(16, 16); } }
        internal static Bitmap clone { get { return new Bitmap(16, 16); } }
        internal static Bitmap edit { get { return new Bitmap(16, 16); } }
        internal static Bitmap export_csv { get { return new Bitmap(16, 16); } }
        internal static Bitmap import_csv { get { return new Bitmap(16, 16); } }
        internal static Bitmap pause { get { return new Bitmap(16, 16); } }
        internal static Bitmap play { get { return new Bitmap(16, 16); } }
        internal static Bitmap plus { get { return new Bitmap(16, 16); } }
        internal static Bitmap print { get { return new Bitmap(16, 16); } }
        internal static Bitmap save { get { return new Bitmap(16, 16); } }
        internal static Bitmap search_minus { get { return new Bitmap(16, 16); } }
        internal static Bitmap search_plus { get { return new Bitmap(16, 16); } }
        internal static Bitmap select { get { return new Bitmap(16, 16); } }
        internal static Bitmap step_arrow { get { return new Bitmap(16, 16); } }
        internal static Bitmap stop { get { return new Bitmap(16, 16); } }
        internal static Bitmap trash { get { return new Bitmap(16, 16); } }
        internal static Bitmap undo { get { return new Bitmap(16, 16); } }
    }
}

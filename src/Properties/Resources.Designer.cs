using System.Drawing;

namespace ZalbeRel.Properties
{
    /// <summary>
    /// The program's images, embedded from Properties/Resources/<name>.png. Each read returns a
    /// new Bitmap.
    /// </summary>
    internal class Resources
    {
        private static Bitmap Image(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("ZalbeRel.Properties.Resources." + name + ".png"));
        }

        internal static Bitmap PasswordHidden
        {
            get { return Image("PasswordHidden"); }
        }

        internal static Bitmap PasswordShown
        {
            get { return Image("PasswordShown"); }
        }

        internal static Bitmap clear
        {
            get { return Image("clear"); }
        }

        internal static Bitmap clone
        {
            get { return Image("clone"); }
        }

        internal static Bitmap edit
        {
            get { return Image("edit"); }
        }

        internal static Bitmap export_csv
        {
            get { return Image("export_csv"); }
        }

        internal static Bitmap import_csv
        {
            get { return Image("import_csv"); }
        }

        internal static Bitmap pause
        {
            get { return Image("pause"); }
        }

        internal static Bitmap play
        {
            get { return Image("play"); }
        }

        internal static Bitmap plus
        {
            get { return Image("plus"); }
        }

        internal static Bitmap print
        {
            get { return Image("print"); }
        }

        internal static Bitmap save
        {
            get { return Image("save"); }
        }

        internal static Bitmap search_minus
        {
            get { return Image("search_minus"); }
        }

        internal static Bitmap search_plus
        {
            get { return Image("search_plus"); }
        }

        internal static Bitmap select
        {
            get { return Image("select"); }
        }

        internal static Bitmap step_arrow
        {
            get { return Image("step_arrow"); }
        }

        internal static Bitmap stop
        {
            get { return Image("stop"); }
        }

        internal static Bitmap trash
        {
            get { return Image("trash"); }
        }

        internal static Bitmap undo
        {
            get { return Image("undo"); }
        }
    }
}

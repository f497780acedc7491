// PLACEHOLDER (compile-only skeleton, to be replaced by src/MainForm.Designer.cs)
namespace ZalbeRel
{
    partial class MainForm
    {
        private void InitializeComponent() { }
    }
}

// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit), which is not here. It is not the toolkit:
// plain WinForms controls with the members UploadProject uses. No palettes are drawn; the Values
// (Text, ExtraText, Image) the designer sets are kept, and Text and Image are shown on the control.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteModeManager { ProfessionalSystem }

    public enum LabelStyle { NormalControl, BoldControl }

    /// <summary>Sets the palette of all Krypton controls; here only kept, as the stand-in draws no palettes.</summary>
    public class KryptonManager : Component
    {
        public KryptonManager(IContainer container) { container.Add(this); }

        public PaletteModeManager GlobalPaletteMode { get; set; }
    }

    public class KryptonForm : Form { }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A panel with a border; its controls go into <see cref="Panel"/>.</summary>
    public class KryptonGroup : Panel, ISupportInitialize
    {
        public KryptonGroup()
        {
            BorderStyle = BorderStyle.FixedSingle;
            Panel = new KryptonPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel);
        }

        public KryptonPanel Panel { get; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The content of a label, check box or button: Text and Image are those of the control.</summary>
    public class LabelValues
    {
        readonly Control owner;

        public LabelValues(Control owner) { this.owner = owner; }

        public string Text { get => owner.Text; set => owner.Text = value; }

        public string ExtraText { get; set; }

        public Image Image
        {
            get => owner is ButtonBase b ? b.Image : ((Label)owner).Image;
            set { if (owner is ButtonBase b) b.Image = value; else ((Label)owner).Image = value; }
        }
    }

    public class ButtonImageStates
    {
        public Image ImageCheckedNormal { get; set; }
        public Image ImageCheckedPressed { get; set; }
        public Image ImageCheckedTracking { get; set; }
    }

    public class ButtonValues : LabelValues
    {
        public ButtonValues(Control owner) : base(owner) { }

        public ButtonImageStates ImageStates { get; } = new ButtonImageStates();
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel() { AutoSize = true; Values = new LabelValues(this); }

        public LabelValues Values { get; }

        public LabelStyle LabelStyle
        {
            get => Font.Bold ? LabelStyle.BoldControl : LabelStyle.NormalControl;
            set => Font = new Font(Font, value == LabelStyle.BoldControl ? FontStyle.Bold : FontStyle.Regular);
        }
    }

    public class KryptonCheckBox : CheckBox
    {
        public KryptonCheckBox() { AutoSize = true; Values = new LabelValues(this); }

        public LabelValues Values { get; }

        public LabelStyle LabelStyle
        {
            get => Font.Bold ? LabelStyle.BoldControl : LabelStyle.NormalControl;
            set => Font = new Font(Font, value == LabelStyle.BoldControl ? FontStyle.Bold : FontStyle.Regular);
        }
    }

    public class KryptonButton : Button
    {
        public KryptonButton() { Values = new ButtonValues(this); }

        public ButtonValues Values { get; }
    }
}

/*
 * Shows and edits the attached game's auto-pickup setting as one 32-bit PickupFlags value, held in
 * PickupValue and mirrored on a draggable label. Server reports arrive in ServerToClient_Pickup,
 * which stores the value and then sets the checkboxes and ratio radio buttons from it while
 * inhibitSendFlags is raised, so those control changes are not echoed back. User clicks go the
 * other way: the checkbox and radio handlers change the value's bits, add NewMode and send the
 * whole value with SendPickup. The two dictionaries built in the constructor link each control to
 * its bits, and the update and clear routines walk them. Labels and menu items turn the current
 * value or the inhibit option into quick-key drag commands or bind commands.
 */
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.DragDrop;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TheBlackRoom.WinForms.Extensions;
using WeifenLuo.WinFormsUI.Docking;

namespace RenmeFen.DockClient.GamePanels.PickupPanel
{
    /// <summary>
    /// Exported for MEF so the client finds the panel as a GamePanelBase without referencing it
    /// directly.
    /// </summary>
    [Export(typeof(GamePanelBase))]
    public class GamePanelPickup : GamePanel
    {
        #region PickupFlags
        /// <summary>
        /// Bit layout of the pickup value exchanged with the server. The low four bits (RatioMask)
        /// hold one number from 0 to 10, not independent flags, so ratio members must never be ORed
        /// together. Every other member is a single bit that can be combined freely.
        /// </summary>
        [Flags]
        public enum PickupFlags : UInt32
        {
            /// <summary>No flags are set</summary>
            Nothing         = 0x00000000,

            /// <summary>Show additional debug messages regarding pickup decisions</summary>
            Debug           = 0x10000000,
            /// <summary>Inhibit pickup of all items (does not clear the client's pickup setting)</summary>
            Inhibit         = 0x20000000,

            /// <summary>Auto-stop before pick up</summary>
            Stop            = 0x40000000,
            /// <summary>New style pickup mode</summary>
            NewMode         = 0x80000000,

            /* The MASK for selecting one ratio value */

            /// <summary>Mask for the ratio values</summary>
            RatioMask       = 0x0000000F,

            /* THE RATIO VALUES: only one can be set at the same time */

            /// <summary>Ratio between weight player and item >= 5%</summary>
            Ratio5          = 0x00000001,
            /// <summary>Ratio between weight player and item >= 10%</summary>
            Ratio10         = 0x00000002,
            /// <summary>Ratio between weight player and item >= 15%</summary>
            Ratio15         = 0x00000003,
            /// <summary>Ratio between weight player and item >= 20%</summary>
            Ratio20         = 0x00000004,
            /// <summary>Ratio between weight player and item >= 25%</summary>
            Ratio25         = 0x00000005,
            /// <summary>Ratio between weight player and item >= 30%</summary>
            Ratio30         = 0x00000006,
            /// <summary>Ratio between weight player and item >= 35%</summary>
            Ratio35         = 0x00000007,
            /// <summary>Ratio between weight player and item >= 40%</summary>
            Ratio40         = 0x00000008,
            /// <summary>Ratio between weight player and item >= 45%</summary>
            Ratio45         = 0x00000009,
            /// <summary>Ratio between weight player and item >= 50%</summary>
            Ratio50         = 0x0000000A,

            /* VALUE SELECTION FLAGS: Multiple can be in the same bitmask */

            /// <summary>Pick up food</summary>
            Food            = 0x00000010,
            /// <summary>Pick up drink</summary>
            Drink           = 0x00000020,
            /// <summary>Pick up valuable (gold, silver, pearl, nuggts)</summary>
            Valuables       = 0x00000040,
            /// <summary>Pick up bows</summary>
            Bow             = 0x00000080,
            /// <summary>Pick up arrows</summary>
            Arrow           = 0x00000100,
            /// <summary>Pick up helmets</summary>
            Helmet          = 0x00000200,
            /// <summary>Pick up shields</summary>
            Shield          = 0x00000400,
            /// <summary>Pick up armour</summary>
            Armour          = 0x00000800,
            /// <summary>Pick up boots</summary>
            Boots           = 0x00001000,
            /// <summary>Pick up gloves</summary>
            Gloves          = 0x00002000,
            /// <summary>Pick up cloaks</summary>
            Cloaks          = 0x00004000,
            /// <summary>Pick up keys</summary>
            Keys            = 0x00008000,
            
            /// <summary>Pick up missile weapons</summary>
            MissileWeapons  = 0x00010000,
            /// <summary>Pick up melee weapons</summary>
            MeleeWeapons    = 0x00020000,
            /// <summary>Pick up magical items</summary>
            Magical         = 0x00040000,
            /// <summary>Pick up potions</summary>
            Potion          = 0x00080000,
            /// <summary>Pick up spell books/scrolls</summary>
            Spellbook       = 0x00100000,
            /// <summary>Pick up skill books/scrolls</summary>
            Skillscroll     = 0x00200000,
            /// <summary>Pick up readables</summary>
            Readables       = 0x00400000,
            /// <summary>Wands, rods, horns, etc.</summary>
            MagicDevice     = 0x00800000,
            /// <summary>Pick up items that aren't cursed, damned or unpaid</summary>
            NotCursed       = 0x01000000,
            /// <summary>Pick up jewels/gems</summary>
            Jewels          = 0x02000000,
            /// <summary>Pick up flesh</summary>
            Flesh           = 0x04000000,
            /// <summary>Pick up containers (sacks, backpacks, etc.)</summary>
            Container       = 0x08000000,
            /// <summary>Cursed items (shares its bit with Debug)</summary>
            Cursed          = 0x10000000,
        }
        #endregion

        /// <summary>
        /// Backing field for PickupValue. It is written only through that property's setter, so the
        /// drag label's text and Tag always follow it.
        /// </summary>
        private PickupFlags _PickupValue;
        /// <summary>
        /// Re-entrancy guard. It is true only while code, rather than the user, changes control
        /// states, and every CheckedChanged handler and the Clear All handler return early while it
        /// is set.
        /// </summary>
        private bool inhibitSendFlags = false;
        
        /// <summary>
        /// Checkbox to single-bit map, read both ways: Chkbox_CheckedChanged looks up the bit to
        /// add or remove, and ServerToClient_Pickup tests each bit to set each box.
        /// </summary>
        private Dictionary<CheckBox, PickupFlags> CheckBoxes;
        /// <summary>
        /// Radio button to ratio-number map. Its values are whole low-nibble numbers, not bits, and
        /// rbRatioOff maps to zero.
        /// </summary>
        private Dictionary<RadioButton, PickupFlags> RadioButtons;

        /// <summary>
        /// Owns cmsAction, which is constructed with this container, so disposing it in Dispose
        /// also disposes the menu.
        /// </summary>
        private IContainer components;
        private FlowLayoutPanel flpForm;
        private Button btnClearAll;
        private GroupBox gbWeapons;
        private FlowLayoutPanel flpWeapons;
        private CheckBox chkBow;
        private CheckBox chkArrow;
        private CheckBox chkMissileWeapons;
        private CheckBox chkMeleeWeapons;
        private GroupBox gbGear;
        private FlowLayoutPanel flpGear;
        private CheckBox chkArmour;
        private CheckBox chkBoots;
        private CheckBox chkCloaks;
        private CheckBox chkGloves;
        private CheckBox chkHelmet;
        private CheckBox chkShield;
        private GroupBox gbFood;
        private FlowLayoutPanel flpFood;
        private CheckBox chkFood;
        private CheckBox chkDrink;
        private CheckBox chkFlesh;
        private GroupBox gbMisc;
        private FlowLayoutPanel flpMisc;
        private CheckBox chkKeys;
        private CheckBox chkValuables;
        private CheckBox chkJewels;
        private CheckBox chkMagical;
        private GroupBox gbRatio;
        private FlowLayoutPanel flpRatio;
        private GroupBox gbMagical;
        private FlowLayoutPanel flpMagical;
        private GroupBox gbReadables;
        private FlowLayoutPanel flpReadables;
        private CheckBox chkSpellbook;
        private CheckBox chkSkillscroll;
        private CheckBox chkReadables;
        private GroupBox gbOptions;
        private FlowLayoutPanel flpOptions;
        private CheckBox chkInhibit;
        private CheckBox chkPotion;
        private CheckBox chkMagicDevice;
        private CheckBox chkStop;
        private CheckBox chkNotCursed;
        private GroupBox gbGeneral;
        private FlowLayoutPanel flpGeneral;
        private RadioButton rbRatioOff;
        private RadioButton rbRatio5;
        private RadioButton rbRatio10;
        private RadioButton rbRatio15;
        private RadioButton rbRatio20;
        private RadioButton rbRatio25;
        private RadioButton rbRatio30;
        private RadioButton rbRatio35;
        private RadioButton rbRatio40;
        private RadioButton rbRatio45;
        private RadioButton rbRatio50;
        private CheckBox chkContainer;
        /// <summary>
        /// Assigned to GamePanelActionMenu in InitializeComponent, so its two bind items act as
        /// this panel's action menu.
        /// </summary>
        private ContextMenuStrip cmsAction;
        private ToolStripMenuItem bindPickupOptionsToolStripMenuItem;
        private GroupBox gbDragDrop;
        private FlowLayoutPanel flpDragDrop;
        /// <summary>
        /// Drag source for the full value. Its Tag is rewritten with the unsigned decimal value on
        /// every PickupValue assignment and starts as "0".
        /// </summary>
        private Label lblPickupValue;
        /// <summary>
        /// Hidden checkbox mapped to the Debug bit, which has the same value as Cursed, so the
        /// server's value of that bit still drives its state.
        /// </summary>
        private CheckBox chkCursed;
        /// <summary>
        /// Drag source with the fixed Tag "inhibit". It offers set, unset and toggle commands
        /// instead of a numeric value.
        /// </summary>
        private Label lblInhibitPickup;
        private ToolStripMenuItem bindToggleInhibitPickupToolStripMenuItem;

        /// <summary>
        /// InitializeComponent must run before the dictionaries are built, because their keys are
        /// the controls it creates, and a null key would make the Dictionary initializer throw.
        /// </summary>
        public GamePanelPickup()
        {
            InitializeComponent();

            // The subscription only moves the server Pickup handler between instances. No pickup
            // event is received until an instance is added.
            GameInstanceChanged += GamePanel_GameInstanceChanged;

            // Maps each checkbox to the bit it sets. The server update and clear routines walk
            // this map, so a new checkbox must be added here as well as wired to
            // Chkbox_CheckedChanged.
            CheckBoxes = new Dictionary<CheckBox, PickupFlags>()
            {
                { chkInhibit, PickupFlags.Inhibit },
                { chkStop, PickupFlags.Stop },
                { chkFood, PickupFlags.Food },
                { chkDrink, PickupFlags.Drink },
                { chkValuables, PickupFlags.Valuables },
                { chkBow, PickupFlags.Bow },
                { chkArrow, PickupFlags.Arrow },
                { chkHelmet, PickupFlags.Helmet },
                { chkShield, PickupFlags.Shield },
                { chkArmour, PickupFlags.Armour },
                { chkBoots, PickupFlags.Boots },
                { chkGloves, PickupFlags.Gloves },
                { chkCloaks, PickupFlags.Cloaks },
                { chkKeys, PickupFlags.Keys },
                { chkMissileWeapons, PickupFlags.MissileWeapons },
                { chkMeleeWeapons, PickupFlags.MeleeWeapons },
                { chkMagical, PickupFlags.Magical },
                { chkPotion, PickupFlags.Potion },
                { chkSpellbook, PickupFlags.Spellbook },
                { chkSkillscroll, PickupFlags.Skillscroll },
                { chkReadables, PickupFlags.Readables },
                { chkMagicDevice, PickupFlags.MagicDevice },
                { chkNotCursed, PickupFlags.NotCursed },
                { chkJewels, PickupFlags.Jewels },
                { chkFlesh, PickupFlags.Flesh },
                { chkContainer, PickupFlags.Container },

                { chkCursed, PickupFlags.Debug }, // Magical Cursed
            };

            // Built from the same controls the designer wires to rbRatio_CheckedChanged. Each
            // button needs an entry here, or that handler's lookup throws.
            RadioButtons = new Dictionary<RadioButton, PickupFlags>()
            {
                { rbRatioOff, PickupFlags.Nothing },
                { rbRatio5, PickupFlags.Ratio5 },
                { rbRatio10, PickupFlags.Ratio10 },
                { rbRatio15, PickupFlags.Ratio15 },
                { rbRatio20, PickupFlags.Ratio20 },
                { rbRatio25, PickupFlags.Ratio25 },
                { rbRatio30, PickupFlags.Ratio30 },
                { rbRatio35, PickupFlags.Ratio35 },
                { rbRatio40, PickupFlags.Ratio40 },
                { rbRatio45, PickupFlags.Ratio45 },
                { rbRatio50, PickupFlags.Ratio50 },
            };
        }

        /// <summary>
        /// Subscribes to pickup updates only while a game instance is attached, and detaches on
        /// removal so that a removed instance no longer updates this panel.
        /// </summary>
        private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            // Change types other than Adding and Removing fall through the switch and leave the
            // subscription unchanged.
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    e.Instance.ServerToClient.Pickup += ServerToClient_Pickup;
                    break;

                case ChangeTypes.Removing:
                    e.Instance.ServerToClient.Pickup -= ServerToClient_Pickup;
                    break;
            }
        }

        /// <summary>
        /// Icon shown for this panel in the tool menu, taken from the project resources.
        /// </summary>
        public override Image ToolMenuImage => Properties.Resources.ColumnOption_16x;
        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.ImageAndText;
        /// <summary>
        /// Returns null, so this panel offers no custom toolbar settings page.
        /// </summary>
        protected override ToolbarSettingsPage CustomToolbarSettingsPage => null;


        /// <summary>
        /// The base handler runs first. Then only ButtonBackgroundColour is applied here, to the
        /// one button in the panel.
        /// </summary>
        protected override void ThemeChanged(GameSettingsThemeWindow theme, Common.Settings.SettingChangedEventArgs e)
        {
            base.ThemeChanged(theme, e);

            // Setting names other than the one case are ignored here and left to the base handler.
            switch (e.SettingName)
            {
                case "ButtonBackgroundColour": btnClearAll.BackColor = theme.ButtonBackgroundColour; break;
                default: break;
            }
        }

        /// <summary>
        /// Every assignment updates the field and schedules a label refresh. A compound assignment
        /// such as |= reads the field through the getter and writes the result back through this
        /// setter.
        /// </summary>
        PickupFlags PickupValue
        {
            get => _PickupValue;
            set
            {
                // Stores the value first, so later code in the same handler reads the new value
                // even if the label refresh runs later.
                _PickupValue = value;

                // Control refresh
                lblPickupValue.UIThread(() =>
                {
                    // The label text and Tag show the value as unsigned decimal. The Tag is what
                    // ctrlDragDropSet_MouseDown places after "pickup ".
                    lblPickupValue.Text = $"Pickup {(UInt32)_PickupValue}";
                    lblPickupValue.Tag = $"{(UInt32)_PickupValue}";
                });
            }    
        }

        /// <summary>
        /// Resets the shown value to zero without telling the server.
        /// </summary>
        protected override void ClearGamePanel(ClearTypeFlags ClearTypes)
        {
            // Goes through the property, so the drag label returns to "Pickup 0" and Tag "0".
            PickupValue = PickupFlags.Nothing;
            // Blocks the CheckedChanged handlers while the boxes are unchecked, so clearing the
            // panel sends nothing to the server.
            inhibitSendFlags = true;

            // Unchecks every radio button, Off included, so the panel shows no ratio after a
            // clear, the same as after a zero report from the server.
            RadioButtons.Keys.ToList().ForEach(x => x.UIThread(() => { x.Checked = false; }));
            CheckBoxes.Keys.ToList().ForEach(x => x.UIThread(() => { x.Checked = false; }));

            // Lowered again at the end, so later user clicks send their values as usual.
            inhibitSendFlags = false;
        }

        /// <summary>
        /// Raised by the game instance's ServerToClient object once subscribed. The received flags
        /// replace the local value entirely rather than being merged with it.
        /// </summary>
        private void ServerToClient_Pickup(object sender, PickupEventArgs e)
        {
            // Stored before the controls change, so the label shows the server value even for the
            // zero branch below.
            PickupValue = (PickupFlags)e.Flags;
            // Set while the controls are being updated from server data, so their CheckedChanged
            // handlers return early instead of sending the value back to the server.
            inhibitSendFlags = true;

            // A zero value has no ratio either, so every radio button is unchecked, including Off.
            if ((UInt32)PickupValue == 0) // Unset all
            {
                RadioButtons.Keys.ToList().ForEach(x => x.UIThread(() => { x.Checked = false; }));
                CheckBoxes.Keys.ToList().ForEach(x => x.UIThread(() => { x.Checked = false; }));
            }
            else
            {
                // Each box is set inside UIThread, the same helper the label refresh uses. A box
                // whose mapped bit is absent is unchecked rather than left as it was.
                foreach (KeyValuePair<CheckBox,PickupFlags> kv in CheckBoxes) kv.Key.UIThread(() =>
                {
                    // HasFlag is true only when every bit of the mapped flag is present in the
                    // value.
                    kv.Key.Checked = PickupValue.HasFlag(kv.Value);
                });

                foreach (KeyValuePair<RadioButton, PickupFlags> kv in RadioButtons) kv.Key.UIThread(() =>
                {
                    // Compares the whole low nibble as a number. For example, 0x80000013 & 0xF = 3
                    // checks rbRatio15 only, and a nibble of 0 checks rbRatioOff.
                    kv.Key.Checked = (PickupValue & PickupFlags.RatioMask) == kv.Value;
                });
                
                // Strips every defined member from the received value so that only bits with no
                // member are left to log. RatioMask is a member, so the low four bits are always
                // cleared here.
                PickupFlags unknown = PickupValue;
                // Enum.GetValues also yields Nothing (0). HasFlag(Nothing) is true, but clearing
                // ~0 leaves the value unchanged, so that member does no harm.
                foreach (PickupFlags value in Enum.GetValues(typeof(PickupFlags)))
                {
                    if (unknown.HasFlag(value)) unknown &= ~value;
                }

                if ((UInt32)unknown != 0) GameInstance.Logger.Warning("Pickup: unknown flags {0:X}", unknown);
            }

            // Resumes sending, so only user changes after this point reach the server.
            inhibitSendFlags = false;
        }

        /// <summary>
        /// Wired to btnClearAll.Click in InitializeComponent. Unlike the checkbox handler it sends
        /// zero directly, with no NewMode bit.
        /// </summary>
        private void btnClearAll_Pressed(object sender, EventArgs e)
        {
            // The Clear All button is not in the dictionaries, but it still honours the same guard
            // as the other handlers.
            if (inhibitSendFlags) return;

            // Updates the drag label to "Pickup 0" at once, before the server has replied.
            PickupValue = PickupFlags.Nothing;
            // Zero clears every item kind, the ratio and NewMode on the server. The checkboxes are
            // left as they are here and change only when the server reports the value back.
            gameInstance.UserCommandManager.SendPickup((UInt32)PickupValue);
        }

        /// <summary>
        /// Shared by every checkbox. Each click sends the complete value, not just the changed bit.
        /// For example, starting from 0, checking Food gives 0 | 0x10 | 0x80000000 = 0x80000010,
        /// and unchecking it leaves 0x80000000, which the NewMode rule below turns into 0.
        /// </summary>
        private void Chkbox_CheckedChanged(object sender, EventArgs e)
        {
            if (inhibitSendFlags) return;

            // Uses a cast that yields null for other sender types. The dictionary lookup below
            // then throws on the null key.
            CheckBox el = sender as CheckBox;
            // The sender must be a key of CheckBoxes; a box wired to this handler without a
            // dictionary entry makes this lookup throw.
            PickupFlags flag = CheckBoxes[el];
            // Checking adds NewMode along with the bit. Unchecking removes only the bit and leaves
            // NewMode and the ratio in place.
            if (el.Checked)
                PickupValue |= flag | PickupFlags.NewMode;
            else
                PickupValue &= ~flag;

            // When NewMode is the only bit left, send zero instead, so that unchecking the last
            // box leaves the server with a cleared value rather than 0x80000000.
            if (PickupValue == PickupFlags.NewMode) PickupValue = PickupFlags.Nothing;
            
            // Sent as a plain unsigned integer. The controls are not changed here; they already
            // show the user's click.
            gameInstance.UserCommandManager.SendPickup((UInt32)PickupValue);
        }

        /// <summary>
        /// Shared by all eleven ratio buttons, Off included. For example, with 0x80000013 (NewMode,
        /// Food, ratio 3) and rbRatio40 chosen, the mask keeps 0x80000010 and the OR adds 8 and
        /// NewMode, giving 0x80000018.
        /// </summary>
        private void rbRatio_CheckedChanged(object sender, EventArgs e)
        {
            if (inhibitSendFlags) return;

            // Uses a cast that yields null for other sender types, and reading Checked on the next
            // line would then throw.
            RadioButton el = sender as RadioButton;
            // Changing the selected radio button raises CheckedChanged on both the old and the new
            // button. Only the newly checked one sends a value.
            if (!el.Checked) return;

            // rbRatioOff gives Nothing, so choosing Off only clears the nibble. For example,
            // 0x80000003 becomes 0x80000000 and is then sent as zero.
            PickupFlags ratio = RadioButtons[el];
            // Keeps every bit except the low four, which clears the old ratio before the new one
            // is ORed in. A flag added to the enum must also be added here, or choosing a ratio
            // will drop it.
            PickupValue &= PickupFlags.Debug | PickupFlags.Inhibit | PickupFlags.Stop | PickupFlags.NewMode |
                           PickupFlags.Food | PickupFlags.Drink | PickupFlags.Valuables |
                           PickupFlags.Bow | PickupFlags.Arrow |
                           PickupFlags.Helmet | PickupFlags.Shield | PickupFlags.Armour | PickupFlags.Boots | PickupFlags.Gloves | PickupFlags.Cloaks |
                           PickupFlags.Keys | PickupFlags.MissileWeapons | PickupFlags.MeleeWeapons | PickupFlags.Magical | PickupFlags.Potion | PickupFlags.Spellbook |
                           PickupFlags.Skillscroll | PickupFlags.Readables | PickupFlags.MagicDevice | PickupFlags.NotCursed | PickupFlags.Jewels | PickupFlags.Flesh |
                           PickupFlags.Container; /* Clear ratio value */

            // ORs in the chosen ratio number and NewMode. For Off the ratio part adds no bits.
            if (el.Checked) PickupValue |= ratio | PickupFlags.NewMode;

            // Same rule as in the checkbox handler: a value holding only NewMode is sent as zero.
            if (PickupValue == PickupFlags.NewMode) PickupValue = PickupFlags.Nothing;

            // Sends the whole value, as the checkbox handler does.
            gameInstance.UserCommandManager.SendPickup((UInt32)PickupValue);
        }

        /// <summary>
        /// For example, with NewMode and Food set, 0x80000010, this sends "bind pickup 2147483664".
        /// The value is taken at click time, so later changes do not alter the binding.
        /// </summary>
        private void bindPickupOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Binds a key to the current full value as unsigned decimal, the same text the drag
            // label carries.
            gameInstance.UserCommandManager.SendUserCommand("bind pickup {0}", (UInt32)PickupValue);
        }

        /// <summary>
        /// Needs no current value. The bound command is the same fixed text whatever the panel
        /// shows.
        /// </summary>
        private void bindToggleInhibitPickupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The "!" prefix makes the bound key toggle inhibit instead of setting it.
            gameInstance.UserCommandManager.SendUserCommand("bind pickup !inhibit");
        }

        /// <summary>
        /// Wired only to lblPickupValue's MouseDown in InitializeComponent. Any mouse button press
        /// on the label starts the drag.
        /// </summary>
        private void ctrlDragDropSet_MouseDown(object sender, MouseEventArgs e)
        {
            Control ctrl = sender as Control;
            if (ctrl != null)
            {
                // For lblPickupValue this is the decimal text written by the PickupValue setter,
                // so the drag carries the value current at the moment of the press.
                string configValue = ctrl.Tag as string;
                // Controls without a string Tag start no drag.
                if (configValue != null)
                {
                    string title = ctrl.Text;
                    // Builds one quick-key command holding the full value. For example, NewMode |
                    // Food = 0x80000010 drags as "pickup 2147483664".
                    DragDropCommand command = new DragDropCommand()
                    {
                        Title = title,
                        Command = $"pickup {configValue}"
                    };
                    // The payload is a single DragDropCommand, whereas the choice handler passes
                    // an array of three.
                    ctrl.DoDragDrop(command, DragDropEffects.Link);
                }
            }
        }

        /// <summary>
        /// Wired only to lblInhibitPickup's MouseDown. It offers a set, unset and toggle choice
        /// built from the control's Tag word.
        /// </summary>
        private void ctrlDragDropChoice_MouseDown(object sender, MouseEventArgs e)
        {
            Control ctrl = sender as Control;
            if (ctrl != null)
            {
                // A control without a string Tag starts no drag, the same as in the set handler.
                string configValue = ctrl.Tag as string;
                if (configValue != null)
                {
                    // For another control with Text "Food", the titles would be "Pickup Food",
                    // "Don't Pickup Food" and "Toggle Pickup Food".
                    string title = ctrl.Text;
                    string txtCmdStr = "Pickup ";
                    string txtCmdStrR = "Don't Pickup ";
                    string txtCmdStrT = "Toggle Pickup ";
                    // The inhibit label gets titles without the word "Pickup", because the label
                    // text already contains it.
                    if (ctrl == lblInhibitPickup)
                    {
                        // With the label text "Inhibit Pickup", the resulting titles are "Inhibit
                        // Pickup", "Unset Inhibit Pickup" and "Toggle Inhibit Pickup".
                        txtCmdStr = "";
                        txtCmdStrR = "Unset ";
                        txtCmdStrT = "Toggle ";
                    }

                    // Offers three commands built from the Tag word: for the inhibit label they
                    // are "pickup +inhibit", "pickup -inhibit" and "pickup !inhibit", titled set,
                    // unset and toggle.
                    List<DragDropCommand> cmds = new List<DragDropCommand>()
                    {
                        new DragDropCommand() { Title = txtCmdStr + title, Command=$"pickup +{configValue}" },
                        new DragDropCommand() { Title = txtCmdStrR + title, Command=$"pickup -{configValue}" },
                        new DragDropCommand() { Title = txtCmdStrT + title, Command=$"pickup !{configValue}" },
                    };

                    // Passed as an array, so whatever receives the drop sees a list of three
                    // commands rather than one.
                    ctrl.DoDragDrop(cmds.ToArray(), DragDropEffects.Link);
                }
            }
        }

        /// <summary>
        /// Disposing components also disposes cmsAction, which was constructed with that container.
        /// The base panel then disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel's layout: group boxes in flpForm, each holding a flow panel of
        /// checkboxes or radio buttons. It wires every checkbox to Chkbox_CheckedChanged, every
        /// ratio button to rbRatio_CheckedChanged and the two labels to the drag handlers, and it
        /// sets the panel to start hidden and float when shown.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            flpForm = new FlowLayoutPanel();
            gbGeneral = new GroupBox();
            flpGeneral = new FlowLayoutPanel();
            btnClearAll = new Button();
            gbOptions = new GroupBox();
            flpOptions = new FlowLayoutPanel();
            chkInhibit = new CheckBox();
            chkStop = new CheckBox();
            chkNotCursed = new CheckBox();
            gbWeapons = new GroupBox();
            flpWeapons = new FlowLayoutPanel();
            chkMissileWeapons = new CheckBox();
            chkBow = new CheckBox();
            chkMeleeWeapons = new CheckBox();
            chkArrow = new CheckBox();
            gbGear = new GroupBox();
            flpGear = new FlowLayoutPanel();
            chkArmour = new CheckBox();
            chkBoots = new CheckBox();
            chkCloaks = new CheckBox();
            chkGloves = new CheckBox();
            chkHelmet = new CheckBox();
            chkShield = new CheckBox();
            gbFood = new GroupBox();
            flpFood = new FlowLayoutPanel();
            chkFood = new CheckBox();
            chkDrink = new CheckBox();
            chkFlesh = new CheckBox();
            gbMisc = new GroupBox();
            flpMisc = new FlowLayoutPanel();
            chkKeys = new CheckBox();
            chkValuables = new CheckBox();
            chkJewels = new CheckBox();
            chkContainer = new CheckBox();
            gbReadables = new GroupBox();
            flpReadables = new FlowLayoutPanel();
            chkSpellbook = new CheckBox();
            chkSkillscroll = new CheckBox();
            chkReadables = new CheckBox();
            gbMagical = new GroupBox();
            flpMagical = new FlowLayoutPanel();
            chkMagical = new CheckBox();
            chkPotion = new CheckBox();
            chkMagicDevice = new CheckBox();
            chkCursed = new CheckBox();
            gbDragDrop = new GroupBox();
            flpDragDrop = new FlowLayoutPanel();
            lblPickupValue = new Label();
            lblInhibitPickup = new Label();
            gbRatio = new GroupBox();
            flpRatio = new FlowLayoutPanel();
            rbRatioOff = new RadioButton();
            rbRatio5 = new RadioButton();
            rbRatio10 = new RadioButton();
            rbRatio15 = new RadioButton();
            rbRatio20 = new RadioButton();
            rbRatio25 = new RadioButton();
            rbRatio30 = new RadioButton();
            rbRatio35 = new RadioButton();
            rbRatio40 = new RadioButton();
            rbRatio45 = new RadioButton();
            rbRatio50 = new RadioButton();
            cmsAction = new ContextMenuStrip(components);
            bindPickupOptionsToolStripMenuItem = new ToolStripMenuItem();
            bindToggleInhibitPickupToolStripMenuItem = new ToolStripMenuItem();
            gwContent.SuspendLayout();
            flpForm.SuspendLayout();
            gbGeneral.SuspendLayout();
            flpGeneral.SuspendLayout();
            gbOptions.SuspendLayout();
            flpOptions.SuspendLayout();
            gbWeapons.SuspendLayout();
            flpWeapons.SuspendLayout();
            gbGear.SuspendLayout();
            flpGear.SuspendLayout();
            gbFood.SuspendLayout();
            flpFood.SuspendLayout();
            gbMisc.SuspendLayout();
            flpMisc.SuspendLayout();
            gbReadables.SuspendLayout();
            flpReadables.SuspendLayout();
            gbMagical.SuspendLayout();
            flpMagical.SuspendLayout();
            gbDragDrop.SuspendLayout();
            flpDragDrop.SuspendLayout();
            gbRatio.SuspendLayout();
            flpRatio.SuspendLayout();
            cmsAction.SuspendLayout();
            SuspendLayout();
            // 
            // gwContent
            // 
            gwContent.Controls.Add(flpForm);
            gwContent.Size = new Size(649, 525);
            // 
            // flpForm
            // 
            flpForm.AutoScroll = true;
            flpForm.Controls.Add(gbGeneral);
            flpForm.Controls.Add(gbOptions);
            flpForm.Controls.Add(gbWeapons);
            flpForm.Controls.Add(gbGear);
            flpForm.Controls.Add(gbFood);
            flpForm.Controls.Add(gbMisc);
            flpForm.Controls.Add(gbReadables);
            flpForm.Controls.Add(gbMagical);
            flpForm.Controls.Add(gbDragDrop);
            flpForm.Controls.Add(gbRatio);
            flpForm.Dock = DockStyle.Fill;
            flpForm.Location = new Point(0, 0);
            flpForm.Name = "flpForm";
            flpForm.Size = new Size(649, 525);
            flpForm.TabIndex = 0;
            // 
            // gbGeneral
            // 
            gbGeneral.Controls.Add(flpGeneral);
            gbGeneral.Location = new Point(3, 3);
            gbGeneral.Name = "gbGeneral";
            gbGeneral.Size = new Size(200, 100);
            gbGeneral.TabIndex = 6;
            gbGeneral.TabStop = false;
            gbGeneral.Text = "General";
            // 
            // flpGeneral
            // 
            flpGeneral.Controls.Add(btnClearAll);
            flpGeneral.Dock = DockStyle.Fill;
            flpGeneral.Location = new Point(3, 16);
            flpGeneral.Name = "flpGeneral";
            flpGeneral.Size = new Size(194, 81);
            flpGeneral.TabIndex = 0;
            // 
            // btnClearAll
            // 
            btnClearAll.AutoSize = true;
            btnClearAll.FlatStyle = FlatStyle.Flat;
            btnClearAll.Location = new Point(3, 3);
            btnClearAll.Name = "btnClearAll";
            btnClearAll.Size = new Size(140, 25);
            btnClearAll.TabIndex = 3;
            btnClearAll.Tag = "0";
            btnClearAll.Text = "Clear All Selections";
            btnClearAll.UseVisualStyleBackColor = true;
            btnClearAll.Click += btnClearAll_Pressed;
            // 
            // gbOptions
            // 
            gbOptions.Controls.Add(flpOptions);
            gbOptions.Location = new Point(209, 3);
            gbOptions.Name = "gbOptions";
            gbOptions.Size = new Size(200, 100);
            gbOptions.TabIndex = 19;
            gbOptions.TabStop = false;
            gbOptions.Text = "Options";
            // 
            // flpOptions
            // 
            flpOptions.AutoScroll = true;
            flpOptions.Controls.Add(chkInhibit);
            flpOptions.Controls.Add(chkStop);
            flpOptions.Controls.Add(chkNotCursed);
            flpOptions.Dock = DockStyle.Fill;
            flpOptions.Location = new Point(3, 16);
            flpOptions.Name = "flpOptions";
            flpOptions.Size = new Size(194, 81);
            flpOptions.TabIndex = 5;
            // 
            // chkInhibit
            // 
            chkInhibit.AutoSize = true;
            chkInhibit.Location = new Point(3, 3);
            chkInhibit.Name = "chkInhibit";
            chkInhibit.Size = new Size(147, 17);
            chkInhibit.TabIndex = 3;
            chkInhibit.Tag = "inhibit";
            chkInhibit.Text = "Temporarily Inhibit Pickup";
            chkInhibit.UseVisualStyleBackColor = true;
            chkInhibit.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkStop
            // 
            chkStop.AutoSize = true;
            chkStop.Location = new Point(3, 26);
            chkStop.Name = "chkStop";
            chkStop.Size = new Size(118, 17);
            chkStop.TabIndex = 4;
            chkStop.Tag = "stop";
            chkStop.Text = "Stop Before Pickup";
            chkStop.UseVisualStyleBackColor = true;
            chkStop.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkNotCursed
            // 
            chkNotCursed.AutoSize = true;
            chkNotCursed.Location = new Point(3, 49);
            chkNotCursed.Name = "chkNotCursed";
            chkNotCursed.Size = new Size(92, 17);
            chkNotCursed.TabIndex = 5;
            chkNotCursed.Tag = "notcursed";
            chkNotCursed.Text = "Ignore Cursed";
            chkNotCursed.UseVisualStyleBackColor = true;
            chkNotCursed.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // gbWeapons
            // 
            gbWeapons.Controls.Add(flpWeapons);
            gbWeapons.Location = new Point(415, 3);
            gbWeapons.Name = "gbWeapons";
            gbWeapons.Size = new Size(200, 100);
            gbWeapons.TabIndex = 4;
            gbWeapons.TabStop = false;
            gbWeapons.Text = "Weapons";
            // 
            // flpWeapons
            // 
            flpWeapons.AutoScroll = true;
            flpWeapons.AutoSize = true;
            flpWeapons.Controls.Add(chkMissileWeapons);
            flpWeapons.Controls.Add(chkBow);
            flpWeapons.Controls.Add(chkMeleeWeapons);
            flpWeapons.Controls.Add(chkArrow);
            flpWeapons.Dock = DockStyle.Fill;
            flpWeapons.Location = new Point(3, 16);
            flpWeapons.Name = "flpWeapons";
            flpWeapons.Size = new Size(194, 81);
            flpWeapons.TabIndex = 1;
            // 
            // chkMissileWeapons
            // 
            chkMissileWeapons.AutoSize = true;
            chkMissileWeapons.Location = new Point(3, 3);
            chkMissileWeapons.Name = "chkMissileWeapons";
            chkMissileWeapons.Size = new Size(104, 17);
            chkMissileWeapons.TabIndex = 15;
            chkMissileWeapons.Tag = "missile";
            chkMissileWeapons.Text = "Missle Weapons";
            chkMissileWeapons.UseVisualStyleBackColor = true;
            chkMissileWeapons.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkBow
            // 
            chkBow.AutoSize = true;
            chkBow.Location = new Point(113, 3);
            chkBow.Name = "chkBow";
            chkBow.Size = new Size(52, 17);
            chkBow.TabIndex = 6;
            chkBow.Tag = "bow";
            chkBow.Text = "Bows";
            chkBow.UseVisualStyleBackColor = true;
            chkBow.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkMeleeWeapons
            // 
            chkMeleeWeapons.AutoSize = true;
            chkMeleeWeapons.Location = new Point(3, 26);
            chkMeleeWeapons.Name = "chkMeleeWeapons";
            chkMeleeWeapons.Size = new Size(104, 17);
            chkMeleeWeapons.TabIndex = 16;
            chkMeleeWeapons.Tag = "melee";
            chkMeleeWeapons.Text = "Melee Weapons";
            chkMeleeWeapons.UseVisualStyleBackColor = true;
            chkMeleeWeapons.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkArrow
            // 
            chkArrow.AutoSize = true;
            chkArrow.Location = new Point(113, 26);
            chkArrow.Name = "chkArrow";
            chkArrow.Size = new Size(58, 17);
            chkArrow.TabIndex = 7;
            chkArrow.Tag = "arrow";
            chkArrow.Text = "Arrows";
            chkArrow.UseVisualStyleBackColor = true;
            chkArrow.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // gbGear
            // 
            gbGear.Controls.Add(flpGear);
            gbGear.Location = new Point(3, 109);
            gbGear.Name = "gbGear";
            gbGear.Size = new Size(200, 100);
            gbGear.TabIndex = 5;
            gbGear.TabStop = false;
            gbGear.Text = "Gear";
            // 
            // flpGear
            // 
            flpGear.AutoScroll = true;
            flpGear.AutoSize = true;
            flpGear.Controls.Add(chkArmour);
            flpGear.Controls.Add(chkBoots);
            flpGear.Controls.Add(chkCloaks);
            flpGear.Controls.Add(chkGloves);
            flpGear.Controls.Add(chkHelmet);
            flpGear.Controls.Add(chkShield);
            flpGear.Dock = DockStyle.Fill;
            flpGear.Location = new Point(3, 16);
            flpGear.Name = "flpGear";
            flpGear.Size = new Size(194, 81);
            flpGear.TabIndex = 1;
            // 
            // chkArmour
            // 
            chkArmour.Location = new Point(3, 3);
            chkArmour.Name = "chkArmour";
            chkArmour.Size = new Size(60, 17);
            chkArmour.TabIndex = 10;
            chkArmour.Tag = "armour";
            chkArmour.Text = "Armour";
            chkArmour.UseVisualStyleBackColor = true;
            chkArmour.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkBoots
            // 
            chkBoots.Location = new Point(69, 3);
            chkBoots.Name = "chkBoots";
            chkBoots.Size = new Size(60, 17);
            chkBoots.TabIndex = 11;
            chkBoots.Tag = "boots";
            chkBoots.Text = "Boots";
            chkBoots.UseVisualStyleBackColor = true;
            chkBoots.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkCloaks
            // 
            chkCloaks.Location = new Point(3, 26);
            chkCloaks.Name = "chkCloaks";
            chkCloaks.Size = new Size(60, 17);
            chkCloaks.TabIndex = 13;
            chkCloaks.Tag = "cloak";
            chkCloaks.Text = "Cloaks";
            chkCloaks.UseVisualStyleBackColor = true;
            chkCloaks.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkGloves
            // 
            chkGloves.Location = new Point(69, 26);
            chkGloves.Name = "chkGloves";
            chkGloves.Size = new Size(60, 17);
            chkGloves.TabIndex = 12;
            chkGloves.Tag = "gloves";
            chkGloves.Text = "Gloves";
            chkGloves.UseVisualStyleBackColor = true;
            chkGloves.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkHelmet
            // 
            chkHelmet.Location = new Point(3, 49);
            chkHelmet.Name = "chkHelmet";
            chkHelmet.Size = new Size(60, 17);
            chkHelmet.TabIndex = 8;
            chkHelmet.Tag = "helmet";
            chkHelmet.Text = "Helmets";
            chkHelmet.UseVisualStyleBackColor = true;
            chkHelmet.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkShield
            // 
            chkShield.Location = new Point(69, 49);
            chkShield.Name = "chkShield";
            chkShield.Size = new Size(60, 17);
            chkShield.TabIndex = 9;
            chkShield.Tag = "shield";
            chkShield.Text = "Shields";
            chkShield.UseVisualStyleBackColor = true;
            chkShield.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // gbFood
            // 
            gbFood.Controls.Add(flpFood);
            gbFood.Location = new Point(209, 109);
            gbFood.Name = "gbFood";
            gbFood.Size = new Size(200, 100);
            gbFood.TabIndex = 17;
            gbFood.TabStop = false;
            gbFood.Text = "Food";
            // 
            // flpFood
            // 
            flpFood.AutoScroll = true;
            flpFood.Controls.Add(chkFood);
            flpFood.Controls.Add(chkDrink);
            flpFood.Controls.Add(chkFlesh);
            flpFood.Dock = DockStyle.Fill;
            flpFood.Location = new Point(3, 16);
            flpFood.Name = "flpFood";
            flpFood.Size = new Size(194, 81);
            flpFood.TabIndex = 5;
            // 
            // chkFood
            // 
            chkFood.AutoSize = true;
            chkFood.Location = new Point(3, 3);
            chkFood.Name = "chkFood";
            chkFood.Size = new Size(50, 17);
            chkFood.TabIndex = 3;
            chkFood.Tag = "food";
            chkFood.Text = "Food";
            chkFood.UseVisualStyleBackColor = true;
            chkFood.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkDrink
            // 
            chkDrink.AutoSize = true;
            chkDrink.Location = new Point(59, 3);
            chkDrink.Name = "chkDrink";
            chkDrink.Size = new Size(51, 17);
            chkDrink.TabIndex = 4;
            chkDrink.Tag = "drink";
            chkDrink.Text = "Drink";
            chkDrink.UseVisualStyleBackColor = true;
            chkDrink.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkFlesh
            // 
            chkFlesh.AutoSize = true;
            chkFlesh.Location = new Point(116, 3);
            chkFlesh.Name = "chkFlesh";
            chkFlesh.Size = new Size(51, 17);
            chkFlesh.TabIndex = 5;
            chkFlesh.Tag = "flesh";
            chkFlesh.Text = "Flesh";
            chkFlesh.UseVisualStyleBackColor = true;
            chkFlesh.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // gbMisc
            // 
            gbMisc.Controls.Add(flpMisc);
            gbMisc.Location = new Point(415, 109);
            gbMisc.Name = "gbMisc";
            gbMisc.Size = new Size(200, 100);
            gbMisc.TabIndex = 19;
            gbMisc.TabStop = false;
            gbMisc.Text = "Misc";
            // 
            // flpMisc
            // 
            flpMisc.AutoScroll = true;
            flpMisc.Controls.Add(chkKeys);
            flpMisc.Controls.Add(chkValuables);
            flpMisc.Controls.Add(chkJewels);
            flpMisc.Controls.Add(chkContainer);
            flpMisc.Dock = DockStyle.Fill;
            flpMisc.Location = new Point(3, 16);
            flpMisc.Name = "flpMisc";
            flpMisc.Size = new Size(194, 81);
            flpMisc.TabIndex = 5;
            // 
            // chkKeys
            // 
            chkKeys.AutoSize = true;
            chkKeys.Location = new Point(3, 3);
            chkKeys.Name = "chkKeys";
            chkKeys.Size = new Size(49, 17);
            chkKeys.TabIndex = 14;
            chkKeys.Tag = "key";
            chkKeys.Text = "Keys";
            chkKeys.UseVisualStyleBackColor = true;
            chkKeys.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkValuables
            // 
            chkValuables.AutoSize = true;
            chkValuables.Location = new Point(58, 3);
            chkValuables.Name = "chkValuables";
            chkValuables.Size = new Size(72, 17);
            chkValuables.TabIndex = 5;
            chkValuables.Tag = "valuables";
            chkValuables.Text = "Valuables";
            chkValuables.UseVisualStyleBackColor = true;
            chkValuables.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkJewels
            // 
            chkJewels.AutoSize = true;
            chkJewels.Location = new Point(3, 26);
            chkJewels.Name = "chkJewels";
            chkJewels.Size = new Size(58, 17);
            chkJewels.TabIndex = 15;
            chkJewels.Tag = "jewels";
            chkJewels.Text = "Jewels";
            chkJewels.UseVisualStyleBackColor = true;
            chkJewels.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkContainer
            // 
            chkContainer.AutoSize = true;
            chkContainer.Location = new Point(67, 26);
            chkContainer.Name = "chkContainer";
            chkContainer.Size = new Size(76, 17);
            chkContainer.TabIndex = 16;
            chkContainer.Tag = "container";
            chkContainer.Text = "Containers";
            chkContainer.UseVisualStyleBackColor = true;
            chkContainer.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // gbReadables
            // 
            gbReadables.Controls.Add(flpReadables);
            gbReadables.Location = new Point(3, 215);
            gbReadables.Name = "gbReadables";
            gbReadables.Size = new Size(200, 100);
            gbReadables.TabIndex = 19;
            gbReadables.TabStop = false;
            gbReadables.Text = "Readables";
            // 
            // flpReadables
            // 
            flpReadables.AutoScroll = true;
            flpReadables.Controls.Add(chkSpellbook);
            flpReadables.Controls.Add(chkSkillscroll);
            flpReadables.Controls.Add(chkReadables);
            flpReadables.Dock = DockStyle.Fill;
            flpReadables.Location = new Point(3, 16);
            flpReadables.Name = "flpReadables";
            flpReadables.Size = new Size(194, 81);
            flpReadables.TabIndex = 5;
            // 
            // chkSpellbook
            // 
            chkSpellbook.AutoSize = true;
            chkSpellbook.Location = new Point(3, 3);
            chkSpellbook.Name = "chkSpellbook";
            chkSpellbook.Size = new Size(82, 17);
            chkSpellbook.TabIndex = 3;
            chkSpellbook.Tag = "spellbook";
            chkSpellbook.Text = "Spell Books";
            chkSpellbook.UseVisualStyleBackColor = true;
            chkSpellbook.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkSkillscroll
            // 
            chkSkillscroll.AutoSize = true;
            chkSkillscroll.Location = new Point(91, 3);
            chkSkillscroll.Name = "chkSkillscroll";
            chkSkillscroll.Size = new Size(79, 17);
            chkSkillscroll.TabIndex = 4;
            chkSkillscroll.Tag = "skillscroll";
            chkSkillscroll.Text = "Skill Scrolls";
            chkSkillscroll.UseVisualStyleBackColor = true;
            chkSkillscroll.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkReadables
            // 
            chkReadables.AutoSize = true;
            chkReadables.Location = new Point(3, 26);
            chkReadables.Name = "chkReadables";
            chkReadables.Size = new Size(77, 17);
            chkReadables.TabIndex = 5;
            chkReadables.Tag = "readables";
            chkReadables.Text = "Readables";
            chkReadables.UseVisualStyleBackColor = true;
            chkReadables.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // gbMagical
            // 
            gbMagical.Controls.Add(flpMagical);
            gbMagical.Location = new Point(209, 215);
            gbMagical.Name = "gbMagical";
            gbMagical.Size = new Size(200, 100);
            gbMagical.TabIndex = 18;
            gbMagical.TabStop = false;
            gbMagical.Text = "Magical";
            // 
            // flpMagical
            // 
            flpMagical.AutoScroll = true;
            flpMagical.Controls.Add(chkMagical);
            flpMagical.Controls.Add(chkPotion);
            flpMagical.Controls.Add(chkMagicDevice);
            flpMagical.Controls.Add(chkCursed);
            flpMagical.Dock = DockStyle.Fill;
            flpMagical.Location = new Point(3, 16);
            flpMagical.Name = "flpMagical";
            flpMagical.Size = new Size(194, 81);
            flpMagical.TabIndex = 5;
            // 
            // chkMagical
            // 
            chkMagical.AutoSize = true;
            chkMagical.Location = new Point(3, 3);
            chkMagical.Name = "chkMagical";
            chkMagical.Size = new Size(83, 17);
            chkMagical.TabIndex = 3;
            chkMagical.Tag = "magical";
            chkMagical.Text = "Magic Items";
            chkMagical.UseVisualStyleBackColor = true;
            chkMagical.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkPotion
            // 
            chkPotion.AutoSize = true;
            chkPotion.Location = new Point(92, 3);
            chkPotion.Name = "chkPotion";
            chkPotion.Size = new Size(61, 17);
            chkPotion.TabIndex = 4;
            chkPotion.Tag = "potion";
            chkPotion.Text = "Potions";
            chkPotion.UseVisualStyleBackColor = true;
            chkPotion.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkMagicDevice
            // 
            chkMagicDevice.AutoSize = true;
            chkMagicDevice.Location = new Point(3, 26);
            chkMagicDevice.Name = "chkMagicDevice";
            chkMagicDevice.Size = new Size(105, 17);
            chkMagicDevice.TabIndex = 5;
            chkMagicDevice.Tag = "magicdevice";
            chkMagicDevice.Text = "Magical Devices";
            chkMagicDevice.UseVisualStyleBackColor = true;
            chkMagicDevice.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // chkCursed
            // 
            chkCursed.AutoSize = true;
            chkCursed.Location = new Point(114, 26);
            chkCursed.Name = "chkCursed";
            chkCursed.Size = new Size(59, 17);
            chkCursed.TabIndex = 6;
            chkCursed.Tag = "cursed";
            chkCursed.Text = "Cursed";
            chkCursed.UseVisualStyleBackColor = true;
            chkCursed.Visible = false;
            chkCursed.CheckedChanged += Chkbox_CheckedChanged;
            // 
            // gbDragDrop
            // 
            gbDragDrop.Controls.Add(flpDragDrop);
            gbDragDrop.Location = new Point(415, 215);
            gbDragDrop.Name = "gbDragDrop";
            gbDragDrop.Size = new Size(200, 100);
            gbDragDrop.TabIndex = 20;
            gbDragDrop.TabStop = false;
            gbDragDrop.Text = "Drag/Drop Command To QuickKey";
            // 
            // flpDragDrop
            // 
            flpDragDrop.AutoScroll = true;
            flpDragDrop.Controls.Add(lblPickupValue);
            flpDragDrop.Controls.Add(lblInhibitPickup);
            flpDragDrop.Dock = DockStyle.Fill;
            flpDragDrop.Location = new Point(3, 16);
            flpDragDrop.Name = "flpDragDrop";
            flpDragDrop.Size = new Size(194, 81);
            flpDragDrop.TabIndex = 5;
            // 
            // lblPickupValue
            // 
            lblPickupValue.AutoSize = true;
            lblPickupValue.Location = new Point(3, 0);
            lblPickupValue.Name = "lblPickupValue";
            lblPickupValue.Size = new Size(49, 13);
            lblPickupValue.TabIndex = 55;
            lblPickupValue.Tag = "0";
            lblPickupValue.Text = "Pickup 0";
            lblPickupValue.MouseDown += ctrlDragDropSet_MouseDown;
            // 
            // lblInhibitPickup
            // 
            lblInhibitPickup.AutoSize = true;
            lblInhibitPickup.Location = new Point(58, 0);
            lblInhibitPickup.Name = "lblInhibitPickup";
            lblInhibitPickup.Size = new Size(71, 13);
            lblInhibitPickup.TabIndex = 56;
            lblInhibitPickup.Tag = "inhibit";
            lblInhibitPickup.Text = "Inhibit Pickup";
            lblInhibitPickup.MouseDown += ctrlDragDropChoice_MouseDown;
            // 
            // gbRatio
            // 
            gbRatio.Controls.Add(flpRatio);
            gbRatio.Location = new Point(3, 321);
            gbRatio.Name = "gbRatio";
            gbRatio.Size = new Size(200, 175);
            gbRatio.TabIndex = 18;
            gbRatio.TabStop = false;
            gbRatio.Text = "Ratio Pickup";
            // 
            // flpRatio
            // 
            flpRatio.AutoScroll = true;
            flpRatio.Controls.Add(rbRatioOff);
            flpRatio.Controls.Add(rbRatio5);
            flpRatio.Controls.Add(rbRatio10);
            flpRatio.Controls.Add(rbRatio15);
            flpRatio.Controls.Add(rbRatio20);
            flpRatio.Controls.Add(rbRatio25);
            flpRatio.Controls.Add(rbRatio30);
            flpRatio.Controls.Add(rbRatio35);
            flpRatio.Controls.Add(rbRatio40);
            flpRatio.Controls.Add(rbRatio45);
            flpRatio.Controls.Add(rbRatio50);
            flpRatio.Dock = DockStyle.Fill;
            flpRatio.Location = new Point(3, 16);
            flpRatio.Name = "flpRatio";
            flpRatio.Size = new Size(194, 156);
            flpRatio.TabIndex = 5;
            // 
            // rbRatioOff
            // 
            rbRatioOff.Location = new Point(3, 3);
            rbRatioOff.Name = "rbRatioOff";
            rbRatioOff.Size = new Size(60, 17);
            rbRatioOff.TabIndex = 6;
            rbRatioOff.TabStop = true;
            rbRatioOff.Text = "Off";
            rbRatioOff.UseVisualStyleBackColor = true;
            rbRatioOff.CheckedChanged += rbRatio_CheckedChanged;
            // 
            // rbRatio5
            // 
            rbRatio5.Location = new Point(69, 3);
            rbRatio5.Name = "rbRatio5";
            rbRatio5.Size = new Size(60, 17);
            rbRatio5.TabIndex = 7;
            rbRatio5.TabStop = true;
            rbRatio5.Text = ">= 5";
            rbRatio5.UseVisualStyleBackColor = true;
            rbRatio5.CheckedChanged += rbRatio_CheckedChanged;
            // 
            // rbRatio10
            // 
            rbRatio10.Location = new Point(3, 26);
            rbRatio10.Name = "rbRatio10";
            rbRatio10.Size = new Size(60, 17);
            rbRatio10.TabIndex = 8;
            rbRatio10.TabStop = true;
            rbRatio10.Text = ">= 10";
            rbRatio10.UseVisualStyleBackColor = true;
            rbRatio10.CheckedChanged += rbRatio_CheckedChanged;
            // 
            // rbRatio15
            // 
            rbRatio15.Location = new Point(69, 26);
            rbRatio15.Name = "rbRatio15";
            rbRatio15.Size = new Size(60, 17);
            rbRatio15.TabIndex = 9;
            rbRatio15.TabStop = true;
            rbRatio15.Text = ">= 15";
            rbRatio15.UseVisualStyleBackColor = true;
            rbRatio15.CheckedChanged += rbRatio_CheckedChanged;
            // 
            // rbRatio20
            // 
            rbRatio20.Location = new Point(3, 49);
            rbRatio20.Name = "rbRatio20";
            rbRatio20.Size = new Size(60, 17);
            rbRatio20.TabIndex = 10;
            rbRatio20.TabStop = true;
            rbRatio20.Text = ">= 20";
            rbRatio20.UseVisualStyleBackColor = true;
            rbRatio20.CheckedChanged += rbRatio_CheckedChanged;
            // 
            // rbRatio25
            // 
            rbRatio25.Location = new Point(69, 49);
            rbRatio25.Name = "rbRatio25";
            rbRatio25.Size = new Size(60, 17);
            rbRatio25.TabIndex = 11;
            rbRatio25.TabStop = true;
            rbRatio25.Text = ">= 25";
            rbRatio25.UseVisualStyleBackColor = true;
            rbRatio25.CheckedChanged += rbRatio_CheckedChanged;
            // 
            // rbRatio30
            // 
            rbRatio30.Location = new Point(3, 72);
            rbRatio30.Name = "rbRatio30";
            rbRatio30.Size = new Size(60, 17);
            rbRatio30.TabIndex = 12;
            rbRatio30.TabStop = true;
            rbRatio30.Text = ">= 30";
            rbRatio30.UseVisualStyleBackColor = true;
            rbRatio30.CheckedChanged += rbRatio_CheckedChanged;
            // 
            // rbRatio35
            // 
            rbRatio35.Location = new Point(69, 72);
            rbRatio35.Name = "rbRatio35";
            rbRatio35.Size = new Size(60, 17);
            rbRatio35.TabIndex = 13;
            rbRatio35.TabStop = true;
            rbRatio35.Text = ">= 35";
            rbRatio35.UseVisualStyleBackColor = true;
            rbRatio35.CheckedChanged += rbRatio_CheckedChanged;
            // 
            // rbRatio40
            // 
            rbRatio40.Location = new Point(3, 95);
            rbRatio40.Name = "rbRatio40";
            rbRatio40.Size = new Size(60, 17);
            rbRatio40.TabIndex = 14;
            rbRatio40.TabStop = true;
            rbRatio40.Text = ">= 40";
            rbRatio40.UseVisualStyleBackColor = true;
            rbRatio40.CheckedChanged += rbRatio_CheckedChanged;
            // 
            // rbRatio45
            // 
            rbRatio45.Location = new Point(69, 95);
            rbRatio45.Name = "rbRatio45";
            rbRatio45.Size = new Size(60, 17);
            rbRatio45.TabIndex = 15;
            rbRatio45.TabStop = true;
            rbRatio45.Text = ">= 45";
            rbRatio45.UseVisualStyleBackColor = true;
            rbRatio45.CheckedChanged += rbRatio_CheckedChanged;
            // 
            // rbRatio50
            // 
            rbRatio50.Location = new Point(3, 118);
            rbRatio50.Name = "rbRatio50";
            rbRatio50.Size = new Size(60, 17);
            rbRatio50.TabIndex = 16;
            rbRatio50.TabStop = true;
            rbRatio50.Text = ">= 50";
            rbRatio50.UseVisualStyleBackColor = true;
            rbRatio50.CheckedChanged += rbRatio_CheckedChanged;
            // 
            // cmsAction
            // 
            cmsAction.Items.AddRange(new ToolStripItem[] {
                bindPickupOptionsToolStripMenuItem,
                bindToggleInhibitPickupToolStripMenuItem});
            cmsAction.Name = "cmsAction";
            cmsAction.Size = new Size(213, 48);
            // 
            // bindPickupOptionsToolStripMenuItem
            // 
            bindPickupOptionsToolStripMenuItem.Name = "bindPickupOptionsToolStripMenuItem";
            bindPickupOptionsToolStripMenuItem.Size = new Size(212, 22);
            bindPickupOptionsToolStripMenuItem.Text = "Bind Pickup Options";
            bindPickupOptionsToolStripMenuItem.Click += bindPickupOptionsToolStripMenuItem_Click;
            // 
            // bindToggleInhibitPickupToolStripMenuItem
            // 
            bindToggleInhibitPickupToolStripMenuItem.Name = "bindToggleInhibitPickupToolStripMenuItem";
            bindToggleInhibitPickupToolStripMenuItem.Size = new Size(212, 22);
            bindToggleInhibitPickupToolStripMenuItem.Text = "Bind Toggle Inhibit Pickup";
            bindToggleInhibitPickupToolStripMenuItem.Click += bindToggleInhibitPickupToolStripMenuItem_Click;
            // 
            // GamePanelPickup
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(649, 550);
            GamePanelActionMenu = cmsAction;
            HideOnClose = true;
            InitialState = InitialStates.Hidden;
            Margin = new Padding(2);
            Name = "GamePanelPickup";
            ShowHint = DockState.Float;
            Text = "Auto Pickup";
            Controls.SetChildIndex(gwContent, 0);
            gwContent.ResumeLayout(false);
            flpForm.ResumeLayout(false);
            gbGeneral.ResumeLayout(false);
            flpGeneral.ResumeLayout(false);
            flpGeneral.PerformLayout();
            gbOptions.ResumeLayout(false);
            flpOptions.ResumeLayout(false);
            flpOptions.PerformLayout();
            gbWeapons.ResumeLayout(false);
            gbWeapons.PerformLayout();
            flpWeapons.ResumeLayout(false);
            flpWeapons.PerformLayout();
            gbGear.ResumeLayout(false);
            gbGear.PerformLayout();
            flpGear.ResumeLayout(false);
            gbFood.ResumeLayout(false);
            flpFood.ResumeLayout(false);
            flpFood.PerformLayout();
            gbMisc.ResumeLayout(false);
            flpMisc.ResumeLayout(false);
            flpMisc.PerformLayout();
            gbReadables.ResumeLayout(false);
            flpReadables.ResumeLayout(false);
            flpReadables.PerformLayout();
            gbMagical.ResumeLayout(false);
            flpMagical.ResumeLayout(false);
            flpMagical.PerformLayout();
            gbDragDrop.ResumeLayout(false);
            flpDragDrop.ResumeLayout(false);
            flpDragDrop.PerformLayout();
            gbRatio.ResumeLayout(false);
            flpRatio.ResumeLayout(false);
            cmsAction.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

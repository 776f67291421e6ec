// Stand-in for the StedySoft Sense SDK, the Windows Mobile control library that no registry
// serves. It holds only the types and members that CHT Editor calls, drawn with ordinary Windows
// Forms controls so that the screens show and can be clicked under Mono. As on the device,
// setting Status, Value or Text from code raises no event; only the user's click does.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace StedySoft.SenseSDK
{
    public enum ItemStatus { Off, On }

    public enum SenseMessageBoxButtons { OK, OKCancel, YesNo, YesNoCancel }

    /// <summary>Lets callers write SenseAPIs.SenseMessageBox with only this namespace imported.</summary>
    public static class SenseAPIs
    {
        public class SenseMessageBox : DrawingCE.SenseAPIs.SenseMessageBox { }
    }

    /// <summary>A scrolling list of items; a more-item shows its children in place of the list.</summary>
    public class SenseListControl : Panel
    {
        public interface ISenseListItem { }

        public delegate void ItemEventHandler(ISenseListItem Sender);
        public event ItemEventHandler OnShowItemChildren;
        public event ItemEventHandler OnHideItemChildren;

        private List<ISenseListItem> mRoot = new List<ISenseListItem>();
        private List<ISenseListItem> mItems;
        private Stack<SensePanelMoreItem> mOpened = new Stack<SensePanelMoreItem>();
        private int mUpdating = 0;

        public SenseListControl()
        {
            mItems = mRoot;
            AutoScroll = true;
            BackColor = Color.White;
        }

        public float Velocity { get; set; }

        /// <summary>The more-item whose children are shown; null at the top level.</summary>
        public ISenseListItem ParentFocusedItem
        {
            get { return mOpened.Count == 0 ? null : mOpened.Peek(); }
        }

        public int TopIndex
        {
            // Reading always gives 0 in this stub, whatever the scroll position, unlike the Sense
            // SDK list, which reports its topmost visible item; setting scrolls by whole 64-pixel
            // rows.
            get { return 0; }
            set { AutoScrollPosition = new Point(0, value * SensePanelBase.ItemHeight); }
        }

        public void AddItem(ISenseListItem Item)
        {
            SetOwner(Item);
            mItems.Add(Item);
            Relayout();
        }

        /// <summary>Radio items find their group through the list that holds them.</summary>
        private void SetOwner(ISenseListItem Item)
        {
            (Item as SensePanelBase).Owner = this;
            if (Item is SensePanelMoreItem)
            {
                foreach (ISenseListItem child in (Item as SensePanelMoreItem).Children) SetOwner(child);
            }
        }

        public void Clear()
        {
            mOpened.Clear();
            mRoot.Clear();
            mItems = mRoot;
            Relayout();
        }

        public void BeginUpdate()
        {
            mUpdating++;
        }

        public void EndUpdate()
        {
            mUpdating--;
            Relayout();
        }

        public void ScrollIntoView(ISenseListItem Item)
        {
            if (Controls.Contains(Item as Control))
            {
                ScrollControlIntoView(Item as Control);
            }
        }

        /// <summary>Goes back from a more-item's children to the list that held it.</summary>
        public void ShowParent()
        {
            if (mOpened.Count == 0)
            {
                return;
            }
            SensePanelMoreItem item = mOpened.Pop();
            mItems = (mOpened.Count == 0) ? mRoot : mOpened.Peek().Children;
            Relayout();
            if (OnHideItemChildren != null) OnHideItemChildren(item);
        }

        internal void ShowChildren(SensePanelMoreItem Item)
        {
            mOpened.Push(Item);
            mItems = Item.Children;
            Relayout();
            if (OnShowItemChildren != null) OnShowItemChildren(Item);
        }

        /// <summary>Every item reachable from the top level, children included.</summary>
        internal IEnumerable<ISenseListItem> AllItems()
        {
            Stack<List<ISenseListItem>> lists = new Stack<List<ISenseListItem>>();
            lists.Push(mRoot);
            while (lists.Count > 0)
            {
                foreach (ISenseListItem item in lists.Pop())
                {
                    yield return item;
                    if (item is SensePanelMoreItem) lists.Push((item as SensePanelMoreItem).Children);
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Relayout();
        }

        private void Relayout()
        {
            if (mUpdating > 0)
            {
                return;
            }
            SuspendLayout();
            Controls.Clear();
            AutoScrollPosition = new Point(0, 0);
            int y = 0;
            int width = ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            foreach (ISenseListItem item in mItems)
            {
                SensePanelBase panel = item as SensePanelBase;
                panel.SetBounds(0, y, width, SensePanelBase.ItemHeight);
                Controls.Add(panel);
                y += SensePanelBase.ItemHeight;
            }
            ResumeLayout();
        }
    }

    /// <summary>One row of a SenseListControl: primary text, secondary text, optional thumbnail.</summary>
    public abstract class SensePanelBase : UserControl, SenseListControl.ISenseListItem
    {
        internal const int ItemHeight = 64;
        internal SenseListControl Owner;
        private Label lblPrimary = new Label();
        private Label lblSecondary = new Label();
        private Image mThumbnail;
        private List<Control> mRight = new List<Control>();

        protected SensePanelBase()
        {
            Size = new Size(460, ItemHeight);
            lblPrimary.Font = new Font(Font, FontStyle.Bold);
            lblPrimary.UseMnemonic = lblSecondary.UseMnemonic = false;
            lblSecondary.ForeColor = Color.Gray;
            lblPrimary.Click += delegate { UserClick(); };
            lblSecondary.Click += delegate { UserClick(); };
            Click += delegate { UserClick(); };
            Controls.Add(lblPrimary);
            Controls.Add(lblSecondary);
            ShowSeparator = true;
        }

        public string PrimaryText
        {
            get { return lblPrimary.Text; }
            set { lblPrimary.Text = value; }
        }

        public string SecondaryText
        {
            get { return lblSecondary.Text; }
            set { lblSecondary.Text = value; }
        }

        public bool ShowSeparator { get; set; }
        public bool ButtonAnimation { get; set; }

        public Image Thumbnail
        {
            get { return mThumbnail; }
            set
            {
                mThumbnail = value;
                PerformLayout();
                Invalidate();
            }
        }

        /// <summary>Called when the user clicks the row.</summary>
        protected abstract void UserClick();

        /// <summary>Puts a control of the item's own Offset pixels left of the row's right end.</summary>
        protected void AddRight(Control Item, int Offset, int Width)
        {
            Item.Tag = Offset;
            Item.Width = Width;
            mRight.Add(Item);
            Controls.Add(Item);
        }

        /// <summary>Lays the row out in fixed pixels, whatever scaling the form applied.</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            int left = (mThumbnail == null) ? 10 : 62;
            int right = 10;
            foreach (Control item in mRight)
            {
                item.SetBounds(Width - 10 - (int)item.Tag, 14, item.Width, 36);
                right = Math.Max(right, (int)item.Tag + 14);
            }
            lblPrimary.SetBounds(left, 6, Width - left - right, 24);
            lblSecondary.SetBounds(left, 32, Width - left - right, 24);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (mThumbnail != null) e.Graphics.DrawImage(mThumbnail, 6, 8, 48, 48);
            if (ShowSeparator) e.Graphics.DrawLine(Pens.LightGray, 0, Height - 1, Width, Height - 1);
        }
    }

    public class SensePanelItem : SensePanelBase
    {
        public delegate void ClickEventHandler(object Sender);
        public new event ClickEventHandler OnClick;

        protected override void UserClick()
        {
            if (OnClick != null) OnClick(this);
        }
    }

    /// <summary>A row that opens its Children in the list.</summary>
    public class SensePanelMoreItem : SensePanelItem
    {
        public List<SenseListControl.ISenseListItem> Children = new List<SenseListControl.ISenseListItem>();

        public SensePanelMoreItem()
        {
            Label more = new Label();
            more.Text = ">";
            more.Click += delegate { UserClick(); };
            AddRight(more, 20, 20);
        }

        protected override void UserClick()
        {
            base.UserClick();
            if (Owner != null) Owner.ShowChildren(this);
        }
    }

    /// <summary>Base of the rows that hold an On/Off status.</summary>
    public abstract class SensePanelStatusItem : SensePanelBase
    {
        public delegate void StatusEventHandler(object Sender, ItemStatus Status);
        public event StatusEventHandler OnStatusChanged;

        private ItemStatus mStatus = ItemStatus.Off;

        public virtual ItemStatus Status
        {
            get { return mStatus; }
            set
            {
                mStatus = value;
                ShowStatus(value);
            }
        }

        protected abstract void ShowStatus(ItemStatus Status);

        /// <summary>A click switches the status.</summary>
        protected override void UserClick()
        {
            UserSetStatus(Status == ItemStatus.On ? ItemStatus.Off : ItemStatus.On);
        }

        /// <summary>Sets the status as the user did, raising OnStatusChanged.</summary>
        protected void UserSetStatus(ItemStatus NewStatus)
        {
            Status = NewStatus;
            if (OnStatusChanged != null) OnStatusChanged(this, NewStatus);
        }
    }

    public class SensePanelOnOffItem : SensePanelStatusItem
    {
        private Button button = new Button();

        public SensePanelOnOffItem()
        {
            button.Click += delegate { UserClick(); };
            AddRight(button, 70, 70);
            ShowStatus(ItemStatus.Off);
        }

        protected override void ShowStatus(ItemStatus Status)
        {
            button.Text = (Status == ItemStatus.On) ? "On" : "Off";
        }
    }

    public class SensePanelCheckboxItem : SensePanelStatusItem
    {
        private CheckBox check = new CheckBox();

        public SensePanelCheckboxItem()
        {
            check.AutoCheck = false;
            check.Click += delegate { UserClick(); };
            AddRight(check, 30, 30);
        }

        protected override void ShowStatus(ItemStatus Status)
        {
            check.Checked = (Status == ItemStatus.On);
        }
    }

    /// <summary>Radio rows with the same GroupName in one list form a group: one is On at a time.</summary>
    public class SensePanelRadioItem : SensePanelStatusItem
    {
        private RadioButton radio = new RadioButton();

        public SensePanelRadioItem()
        {
            radio.AutoCheck = false;
            radio.Click += delegate { UserClick(); };
            AddRight(radio, 30, 30);
        }

        public string GroupName { get; set; }

        public override ItemStatus Status
        {
            get { return base.Status; }
            set
            {
                if (value == ItemStatus.On)
                {
                    foreach (SensePanelRadioItem other in Group())
                    {
                        other.Status = ItemStatus.Off;
                    }
                }
                base.Status = value;
            }
        }

        protected override void ShowStatus(ItemStatus Status)
        {
            radio.Checked = (Status == ItemStatus.On);
        }

        protected override void UserClick()
        {
            if (Status == ItemStatus.On)
            {
                return;
            }
            foreach (SensePanelRadioItem other in Group())
            {
                if (other.Status == ItemStatus.On) other.UserSetStatus(ItemStatus.Off);
            }
            UserSetStatus(ItemStatus.On);
        }

        private List<SensePanelRadioItem> Group()
        {
            List<SensePanelRadioItem> group = new List<SensePanelRadioItem>();
            if (Owner == null)
            {
                return group;
            }
            foreach (SenseListControl.ISenseListItem item in Owner.AllItems())
            {
                SensePanelRadioItem radioItem = item as SensePanelRadioItem;
                if (radioItem != null && radioItem != this && radioItem.GroupName == GroupName)
                {
                    group.Add(radioItem);
                }
            }
            return group;
        }
    }

    /// <summary>A number with - and + buttons; the owner of the item keeps it in range.</summary>
    public class SensePanelNumericItem : SensePanelBase
    {
        public delegate void ValueChangedEventHandler(object Sender, int Value);
        public event ValueChangedEventHandler OnValueChanged;

        private Label lblValue = new Label();
        private int mValue;

        public SensePanelNumericItem()
        {
            Button minus = new Button();
            minus.Text = "-";
            minus.Click += delegate { UserSetValue(mValue - 1); };
            Button plus = new Button();
            plus.Text = "+";
            plus.Click += delegate { UserSetValue(mValue + 1); };
            lblValue.TextAlign = ContentAlignment.MiddleCenter;
            AddRight(plus, 36, 36);
            AddRight(lblValue, 80, 44);
            AddRight(minus, 116, 36);
            Value = 0;
        }

        public int Minimum { get; set; }
        public int Maximum { get; set; }

        public int Value
        {
            get { return mValue; }
            set
            {
                mValue = value;
                lblValue.Text = value.ToString();
            }
        }

        protected override void UserClick()
        {
        }

        private void UserSetValue(int NewValue)
        {
            Value = NewValue;
            if (OnValueChanged != null) OnValueChanged(this, NewValue);
        }
    }

    public class SenseHeaderControl : Label
    {
        public SenseHeaderControl()
        {
            Height = 40;
            Font = new Font(Font.FontFamily, 12, FontStyle.Bold);
            BackColor = Color.DimGray;
            ForeColor = Color.White;
            TextAlign = ContentAlignment.MiddleLeft;
        }
    }

    public class SenseTextboxControl : TextBox
    {
    }

    public class SenseCheckboxControl : CheckBox
    {
        public ItemStatus Status
        {
            get { return Checked ? ItemStatus.On : ItemStatus.Off; }
            set { Checked = (value == ItemStatus.On); }
        }
    }
}

namespace StedySoft.SenseSDK.DrawingCE.SenseAPIs
{
    /// <summary>Handed on to Windows Forms' MessageBox; returns the button pressed.</summary>
    public class SenseMessageBox
    {
        public static System.Windows.Forms.DialogResult Show(string Text, string Caption)
        {
            return Show(Text, Caption, SenseMessageBoxButtons.OK);
        }

        public static System.Windows.Forms.DialogResult Show(string Text, string Caption, SenseMessageBoxButtons Buttons)
        {
            return MessageBox.Show(Text, Caption, (MessageBoxButtons)Enum.Parse(typeof(MessageBoxButtons), Buttons.ToString()));
        }
    }
}

// Stand-in for Mono.Android's Android.Widget: text, edit, image, compound buttons, containers, adapters and
// the adapter views (ListView, Spinner, GridView) that take their rows from the adapter's GetView, and Toast.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Stubs;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }
        public virtual string Text
        {
            get => text;
            set
            {
                var before = text;
                text = value ?? "";
                OnTextChanged(before);     // as Android's setText: watchers hear every set, same text or not
            }
        }
        public int TextColor { get; private set; }
        public float TextSize { get; set; }
        public GravityFlags Gravity { get; set; }
        public string Error { get; set; }
        public void SetText(string value, BufferType type) => Text = value;
        public void SetText(int resId) => Text = Context.GetString(resId);
        public void SetTextColor(Color color) { TextColor = color.ToArgb(); }
        public void Append(string more) => Text += more;

        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        protected virtual void OnTextChanged(string before)
        {
            TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(text, 0, before.Length, text.Length));
        }
        public bool OnEditorAction(ImeAction action)
        {
            var e = new EditorActionEventArgs(false, action);
            EditorAction?.Invoke(this, e);
            return e.Handled;
        }

        public enum BufferType { Normal = 0, Editable = 2 }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId) { Handled = handled; ActionId = actionId; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        /// <summary>
        /// Empty here, while Android's EditText moves the cursor and throws
        /// IndexOutOfBoundsException for a position past the text.
        /// </summary>
        public void SetSelection(int index) { }
        public void SelectAll() { }
    }

    public class Button : TextView { public Button(Context context) : base(context) { } }

    public class CompoundButton : Button
    {
        bool isChecked;
        public CompoundButton(Context context) : base(context) { }
        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                (Parent as RadioGroup)?.ChildChecked(this, value);
            }
        }
        public void Toggle() => Checked = !Checked;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        protected internal override void OnClicked() { if (this is RadioButton) Checked = true; else Toggle(); }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class RadioButton : CompoundButton { public RadioButton(Context context) : base(context) { } }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public int ImageResource { get; private set; }
        public void SetImageResource(int resId) { ImageResource = resId; }
    }


    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public Orientation Orientation { get; set; }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }
    }

    public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }
    public class ScrollView : FrameLayout { public ScrollView(Context context) : base(context) { } }
    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
        public Android.Graphics.Drawables.Drawable ProgressDrawable { get; set; }
        /// <summary>
        /// Only the upper end is clamped here, and setting Progress directly is not clamped at all,
        /// while Android keeps progress between 0 and Max.
        /// </summary>
        public void IncrementProgressBy(int diff) { Progress = Math.Min(Max, Progress + diff); }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public int CheckedRadioButtonId => Descendants().OfType<RadioButton>().FirstOrDefault(r => r.Checked)?.Id ?? -1;
        /// <summary>
        /// Check(-1) does not clear the selection here, unlike Android's RadioGroup.
        /// </summary>
        public void Check(int id) { var r = FindViewById<RadioButton>(id); if (r != null) r.Checked = true; }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        IEnumerable<View> Descendants() => Children;
        internal void ChildChecked(CompoundButton button, bool isChecked)
        {
            if (!isChecked) return;
            foreach (var r in Children.OfType<RadioButton>()) if (r != button) r.Checked = false;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
        }
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }

    public class DatePicker : FrameLayout, IDescribed
    {
        public IEnumerable<string> Describe() { yield return "date " + DateTime.ToString("yyyy-MM-dd"); }
        public DatePicker(Context context) : base(context) { var n = DateTime.Now; Year = n.Year; Month = n.Month - 1; DayOfMonth = n.Day; }
        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }
        public DateTime DateTime { get => new DateTime(Year, Month + 1, DayOfMonth); set => UpdateDate(value.Year, value.Month - 1, value.Day); }
        public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
        /// <summary>
        /// The listener is ignored here, so no date-change callback fires, unlike Android's Init.
        /// </summary>
        public void Init(int year, int monthOfYear, int dayOfMonth, object listener) => UpdateDate(year, monthOfYear, dayOfMonth);
    }

    public class TimePicker : FrameLayout, IDescribed
    {
        public IEnumerable<string> Describe() { yield return "time " + Hour.ToString("00") + ":" + Minute.ToString("00"); }
        public TimePicker(Context context) : base(context) { var n = DateTime.Now; Hour = n.Hour; Minute = n.Minute; }
        public int Hour { get; set; }
        public int Minute { get; set; }
        public Java.Lang.Integer CurrentHour { get => new Java.Lang.Integer(Hour); set => Hour = value.IntValue(); }
        public Java.Lang.Integer CurrentMinute { get => new Java.Lang.Integer(Minute); set => Minute = value.IntValue(); }
    }


    // adapters

    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public event EventHandler DataSetChanged;
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.FromValue(this[position]);
    }

    public class ArrayAdapter : BaseAdapter
    {
        protected readonly Context context;
        protected readonly int resource;
        protected readonly List<object> items;
        public ArrayAdapter(Context context, int resource, System.Collections.IEnumerable objects)
        {
            this.context = context; this.resource = resource; items = objects.Cast<object>().ToList();
        }
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.FromValue(items[position]);
        public override long GetItemId(int position) => position;
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
        /// <summary>
        /// A new row is built on every call and convertView is never reused. A missing layout gives
        /// a bare TextView, and a layout whose root is not a TextView uses its first TextView
        /// child. In these two cases Android's ArrayAdapter throws Resources.NotFoundException and
        /// IllegalStateException instead.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v;
            try { v = LayoutInflater.From(context).Inflate(resource, parent, false); }
            catch (Android.Content.Res.Resources.NotFoundException) { v = new TextView(context); }
            var tv = v as TextView ?? (v as ViewGroup)?.Children.OfType<TextView>().FirstOrDefault();
            if (tv != null) tv.Text = items[position]?.ToString();
            return v;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, objects) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, objects) { }
        public new T GetItem(int position) => (T)items[position];
        public void Add(T item) { items.Add(item); NotifyDataSetChanged(); }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        public abstract IAdapter RawAdapter { get; }
        public int Count => RawAdapter?.Count ?? 0;
        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        // the rows as the adapter builds them now
        public List<View> Rows() => Enumerable.Range(0, Count).Select(i => RawAdapter.GetView(i, null, this)).ToList();

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return ItemClick != null;
        }
        protected void FireSelected(int position)
        {
            // The view is passed as null and the id as the position, while Android passes the
            // selected row view and the adapter's item id.
            if (position >= 0) ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, position));
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }
    }

    public class ListView : AdapterView
    {
        IListAdapter adapter;
        readonly HashSet<int> checkedItems = new HashSet<int>();
        public ListView(Context context) : base(context) { }
        public IListAdapter Adapter { get => adapter; set { adapter = value; checkedItems.Clear(); } }
        public override IAdapter RawAdapter => adapter;
        /// <summary>
        /// No choice mode is checked here; Android ignores SetItemChecked when there is no choice
        /// mode, and in single-choice mode it unchecks the previous item.
        /// </summary>
        public void SetItemChecked(int position, bool value)
        {
            if (value) checkedItems.Add(position); else checkedItems.Remove(position);
        }
        public bool IsItemChecked(int position) => checkedItems.Contains(position);
        /// <summary>
        /// Does nothing here, while Android's ListView selects and scrolls to that position.
        /// </summary>
        public void SetSelection(int position) { }
    }

    public class GridView : AdapterView
    {
        IListAdapter adapter;
        public GridView(Context context) : base(context) { }
        public IListAdapter Adapter { get => adapter; set => adapter = value; }
        public override IAdapter RawAdapter => adapter;
        /// <summary>
        /// Spacing is ignored here, while Android's GridView spaces its columns and rows by it.
        /// </summary>
        public void SetVerticalSpacing(int spacing) { }
        public void SetHorizontalSpacing(int spacing) { }
        public void SetSelection(int position) { }
    }

    /// <summary>
    /// ItemClick is inherited with no check here, while Android's Spinner throws a RuntimeException
    /// when an item click listener is set.
    /// </summary>
    public class Spinner : AdapterView
    {
        ISpinnerAdapter adapter;
        int selected = -1, notified = -1;
        public Spinner(Context context) : base(context) { }
        public ISpinnerAdapter Adapter
        {
            get => adapter;
            set { adapter = value; selected = value != null && value.Count > 0 ? 0 : -1; notified = -1; Notify(); }
        }
        public override IAdapter RawAdapter => adapter;
        public int SelectedItemPosition => selected;
        public Java.Lang.Object SelectedItem => selected >= 0 ? adapter.GetItem(selected) : null;
        public void SetSelection(int position) { selected = position; Notify(); }
        public void SetSelection(int position, bool animate) => SetSelection(position);
        // Android tells the listener on the next layout pass, and only when the selection differs from the last one told
        void Notify() => Platform.Post(() => { if (selected != notified && adapter != null) { notified = selected; FireSelected(selected); } });
    }
}

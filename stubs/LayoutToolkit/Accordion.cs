// Stand-in for the WPF Toolkit's layout assembly System.Windows.Controls.Layout.Toolkit, which no
// package registry here serves: Accordion, AccordionItem and AccordionSelectionMode with the
// members that NewMailControlWpf and its XAML use. Built against WPF's reference assemblies; WPF
// does not run here, so neither does this.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace System.Windows.Controls
{
    public enum AccordionSelectionMode { One, OneOrMore, ZeroOrOne, ZeroOrMore }

    /// <summary>
    /// Shows each item as an AccordionItem: its header from ItemTemplate, its content from
    /// ContentTemplate, shown while the item is selected. SelectionMode bounds how many items are
    /// selected at once.
    /// </summary>
    public class Accordion : ItemsControl
    {
        private readonly List<object> _selected = new List<object>();
        private AccordionSelectionMode _selectionMode = AccordionSelectionMode.One;
        private bool _updating;

        public DataTemplate ContentTemplate { get; set; }

        public AccordionSelectionMode SelectionMode
        {
            get { return _selectionMode; }
            set { _selectionMode = value; Coerce(); }
        }

        /// <summary>The item selected last, or null.</summary>
        public object SelectedItem
        {
            get { return _selected.LastOrDefault(); }
            set
            {
                _selected.Clear();
                if (value != null)
                    _selected.Add(value);
                Coerce();
            }
        }

        private bool AllowsMany
        {
            get { return _selectionMode == AccordionSelectionMode.OneOrMore || _selectionMode == AccordionSelectionMode.ZeroOrMore; }
        }

        private bool NeedsOne
        {
            get { return _selectionMode == AccordionSelectionMode.One || _selectionMode == AccordionSelectionMode.OneOrMore; }
        }

        /// <summary>Selects every item where the mode allows more than one; otherwise changes nothing.</summary>
        public void SelectAll()
        {
            if (!AllowsMany)
                return;
            _selected.Clear();
            _selected.AddRange(Items.Cast<object>());
            Coerce();
        }

        internal void Select(object item, bool selected)
        {
            if (_updating || _selected.Contains(item) == selected)
                return;
            if (selected)
            {
                if (!AllowsMany)
                    _selected.Clear();
                _selected.Add(item);
            }
            else if (!NeedsOne || _selected.Count > 1)
            {
                _selected.Remove(item);
            }
            Coerce();
        }

        /// <summary>Brings the selection within the mode and shows it on the item containers.</summary>
        private void Coerce()
        {
            _selected.RemoveAll(item => !Items.Contains(item));
            if (!AllowsMany && _selected.Count > 1)
                _selected.RemoveRange(0, _selected.Count - 1);
            if (NeedsOne && _selected.Count == 0 && Items.Count > 0)
                _selected.Add(Items[0]);

            _updating = true;
            foreach (var item in Items)
            {
                var container = ItemContainerGenerator.ContainerFromItem(item) as AccordionItem;
                if (container != null)
                    container.IsExpanded = _selected.Contains(item);
            }
            _updating = false;
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            Coerce();
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new AccordionItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is AccordionItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var container = (AccordionItem)element;
            container.Header = item;
            container.HeaderTemplate = ItemTemplate;
            container.Content = item;
            container.ContentTemplate = ContentTemplate;
            container.IsExpanded = _selected.Contains(item);
            container.Owner = this;
        }
    }

    /// <summary>
    /// The container of one item: Content is the data item, expanded while it is selected.
    /// </summary>
    public class AccordionItem : Expander
    {
        internal Accordion Owner { get; set; }

        protected override void OnExpanded()
        {
            base.OnExpanded();
            Owner?.Select(Content, true);
        }

        protected override void OnCollapsed()
        {
            base.OnCollapsed();
            Owner?.Select(Content, false);
        }
    }
}

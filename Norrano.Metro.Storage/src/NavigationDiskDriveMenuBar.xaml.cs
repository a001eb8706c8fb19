/*
 * Shows one toggle button per storage device in a horizontally scrolling strip and makes those
 * buttons act as a group in which exactly one stays checked. InitializeDeviceInfo stores copies of
 * the supplied identify data and rebuilds the buttons, checking the first one. The Checked handler
 * unchecks the others, records SelectedIndex and raises the bubbling SelectionChanged event with
 * the previous and new index. The Unchecked handler re-checks a button that would leave none
 * checked, and uses SkipIsCheckedEvent so the Checked event this causes is swallowed. Scroll
 * viewer events recompute whether the left and right arrow buttons are shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using Norrano.ComputerSystemHardware.Storage.Controllers;

namespace Norrano.Metro.Storage
{
    /// <summary>
    /// Interaction logic for NavigationDiskDriveMenuBar.xaml
    /// </summary>
    public partial class NavigationDiskDriveMenuBar : UserControl
    {
        /// <summary>
        /// Copies of the identify data, one per button, where the button Tag is the index into this
        /// collection. It stays null in design mode, which makes InitializeDeviceInfo return false.
        /// </summary>
        private ObservableCollection<CommonIdentifyData> m_storageControllerIdentifyDatas;

        /// <summary>
        /// Horizontal scroll bar taken from the scroll viewer template on Loaded. The arrow logic
        /// reads its Value, Minimum and Maximum.
        /// </summary>
        private ScrollBar m_horizontalScrollBar;
        private RepeatButton m_leftButton;
        private RepeatButton m_rightButton;

        /// <summary>
        /// Bubbling event raised when the rescan button is clicked, so ancestors of this control
        /// can handle it.
        /// </summary>
        public static readonly RoutedEvent RescanButtonClickEvent =
            EventManager.RegisterRoutedEvent
            (
                "RescanButtonClick",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(NavigationDiskDriveMenuBar)
            );

        public event RoutedEventHandler RescanButtonClick
        {
            add { AddHandler(RescanButtonClickEvent, value); }
            remove { RemoveHandler(RescanButtonClickEvent, value); }
        }

        /// <summary>
        /// Declared with RoutedEventHandler, but the arguments raised are
        /// DiskDriveSelectionChangedRoutedEventArgs, so handlers cast e to read the previous and
        /// new indices.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent
            (
                "SelectionChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(NavigationDiskDriveMenuBar)
            );

        public event RoutedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        public bool HasLoaded { get; protected set; }

        public double ButtonWidth
        {
            get { return (double)GetValue(ButtonWidthProperty); }
            set { SetValue(ButtonWidthProperty, value); }
        }
        /// <summary>
        /// Every button binds its Width to this property, so changing it resizes existing buttons.
        /// UpdateHorizontalScrollBarButtons sums these widths to decide on scrolling.
        /// </summary>
        public static readonly DependencyProperty ButtonWidthProperty =
            DependencyProperty.Register
            (
                "ButtonWidth",
                typeof(double),
                typeof(NavigationDiskDriveMenuBar),
                new UIPropertyMetadata(58.82)
            );

        public double ButtonHeight
        {
            get { return (double)GetValue(ButtonHeightProperty); }
            set { SetValue(ButtonHeightProperty, value); }
        }
        public static readonly DependencyProperty ButtonHeightProperty =
            DependencyProperty.Register
            (
                "ButtonHeight",
                typeof(double),
                typeof(NavigationDiskDriveMenuBar),
                new UIPropertyMetadata(67.82)
            );

        public Thickness ButtonMargin
        {
            get { return (Thickness)GetValue(ButtonMarginProperty); }
            set { SetValue(ButtonMarginProperty, value); }
        }
        public static readonly DependencyProperty ButtonMarginProperty =
            DependencyProperty.Register
            (
                "ButtonMargin",
                typeof(Thickness),
                typeof(NavigationDiskDriveMenuBar),
                new UIPropertyMetadata(new Thickness(8, 2, 8, 2))
            );

        /// <summary>
        /// Index of the button most recently checked through ProductButton_Checked. It starts at 0,
        /// and it is not reset when the list is empty.
        /// </summary>
        public int SelectedIndex { get; protected set; }

        /// <summary>
        /// Set just before Unchecked re-checks a button, so the Checked handler ignores that one
        /// event and clears the flag.
        /// </summary>
        public bool SkipIsCheckedEvent { get; private set; }

        public NavigationDiskDriveMenuBar()
        {
            InitializeComponent();

            // In the designer the collection is left null, so the control renders without device
            // data.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            m_storageControllerIdentifyDatas = new ObservableCollection<CommonIdentifyData>();
        }

        /// <summary>
        /// Replaces all buttons with one per entry, labelled "SSD" plus the entry's
        /// PhysicalAddress. The list must not be null, since it is enumerated after the old state
        /// has been cleared. It returns false only when the collection is null (design mode);
        /// otherwise it returns true, even for an empty list.
        /// </summary>
        public bool InitializeDeviceInfo(List<CommonIdentifyData> newCommonIdentifyDatas)
        {
            bool bRet = false;
            ToggleButton toggleButton = null;
            Binding foregroundBinding = null;
            Binding backgroundBinding = null;
            Binding widthBinding = null;
            Binding heightBinding = null;
            Binding marginBinding = null;
            String toggleButtonStyleResourceKey = String.Empty;

            if (m_storageControllerIdentifyDatas == null)
            {
                return bRet;
            }

            if (m_storageControllerIdentifyDatas.Count > 0)
            {
                m_storageControllerIdentifyDatas.Clear();
            }

            if (DiskDriveStackPanel.Children.Count > 0)
            {
                DiskDriveStackPanel.Children.Clear();
            }

            foreach (CommonIdentifyData component in newCommonIdentifyDatas)
            {
                // Stores the result of Clone rather than the caller's object, so the control keeps
                // its own entries.
                m_storageControllerIdentifyDatas.Add((CommonIdentifyData)component.Clone());
            }
            bRet = true;

            for (int index = 0; index < m_storageControllerIdentifyDatas.Count; index++)
            {
                toggleButton = new ToggleButton();
                toggleButton.Content = String.Format("SSD {0}", m_storageControllerIdentifyDatas[index].PhysicalAddress);
                toggleButton.BorderThickness = new Thickness(1);
                toggleButton.Tag = index;
                // Handlers are attached before IsChecked is set, so the first button's check
                // already runs ProductButton_Checked.
                toggleButton.Checked += ProductButton_Checked;
                toggleButton.Unchecked += ProductButton_Unchecked;
                toggleButtonStyleResourceKey = "SSDProductToggleButtonStyle";

                if (!String.IsNullOrEmpty(toggleButtonStyleResourceKey) &&
                    !String.IsNullOrWhiteSpace(toggleButtonStyleResourceKey))
                {
                    Style resourceStyle = null;
                    // If the style resource is not found, the button keeps its default style.
                    resourceStyle = TryFindResource(toggleButtonStyleResourceKey) as Style;
                    if(resourceStyle != null)
                    {
                        toggleButton.Style = resourceStyle;
                    }
                }

                // Setting true on the first button raises Checked at once, before the button is in
                // the panel. SelectedIndex becomes 0 and SelectionChanged is raised with the old
                // SelectedIndex and 0, for example (3, 0) after a previous selection of 3. Setting
                // false on the others changes nothing, so no Unchecked event fires.
                toggleButton.IsChecked = (index == 0);

                // The TwoWay bindings tie each button's colours, size and margin to this control's
                // properties, so one change on the control restyles every button.
                foregroundBinding = new Binding("Foreground");
                foregroundBinding.Source = this;
                foregroundBinding.Mode = BindingMode.TwoWay;
                foregroundBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                toggleButton.SetBinding(ToggleButton.ForegroundProperty, foregroundBinding);

                backgroundBinding = new Binding("Background");
                backgroundBinding.Source = this;
                backgroundBinding.Mode = BindingMode.TwoWay;
                backgroundBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                toggleButton.SetBinding(ToggleButton.BackgroundProperty, backgroundBinding);

                widthBinding = new Binding("ButtonWidth");
                widthBinding.Source = this;
                widthBinding.Mode = BindingMode.TwoWay;
                widthBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                toggleButton.SetBinding(ToggleButton.WidthProperty, widthBinding);

                heightBinding = new Binding("ButtonHeight");
                heightBinding.Source = this;
                heightBinding.Mode = BindingMode.TwoWay;
                heightBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                toggleButton.SetBinding(ToggleButton.HeightProperty, heightBinding);

                marginBinding = new Binding("ButtonMargin");
                marginBinding.Source = this;
                marginBinding.Mode = BindingMode.TwoWay;
                marginBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                toggleButton.SetBinding(ToggleButton.MarginProperty, marginBinding);

                DiskDriveStackPanel.Children.Add(toggleButton);
            }

            // With no devices, no button was checked and no selection event fired, so listeners
            // are told "no selection" with (-1, -1).
            if (DiskDriveStackPanel.Children.Count == 0)
            {
                RaiseSelectionChangedEvent(-1,-1);
            }

            bRet = true;

            return bRet;
        }

        protected void RaiseRescanButtonClickEvent()
        {
            RoutedEventArgs raiseEventArgs = new RoutedEventArgs(RescanButtonClickEvent);

            RaiseEvent(raiseEventArgs);
        }

        /// <summary>
        /// Raised from this control rather than from the button, so handlers see the menu bar as
        /// the source.
        /// </summary>
        protected void RaiseSelectionChangedEvent(int previousDiskDriveSelection, int newDiskDriveSelection)
        {
            DiskDriveSelectionChangedRoutedEventArgs DiskDriveSelectionChangedEventArgs =
                new DiskDriveSelectionChangedRoutedEventArgs(SelectionChangedEvent, previousDiskDriveSelection, newDiskDriveSelection);

            RaiseEvent(DiskDriveSelectionChangedEventArgs);
        }

        /// <summary>
        /// Forwards the rescan click as RescanButtonClick raised from this control.
        /// </summary>
        private void RescanDiskDriveButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseRescanButtonClickEvent();
        }

        /// <summary>
        /// Returns true only when the panel has at least one child and no ToggleButton in it is
        /// checked. An indeterminate (null) IsChecked counts as checked, and children that are not
        /// ToggleButtons are ignored.
        /// </summary>
        private bool CheckAllUnchecked()
        {
            bool bAllUnchecked = false;
            ToggleButton toggleButton = null;

            if (DiskDriveStackPanel.Children.Count == 0)
            {
                return bAllUnchecked;
            }

            bAllUnchecked = true;

            for (int index = 0; index < DiskDriveStackPanel.Children.Count; index++)
            {
                toggleButton = DiskDriveStackPanel.Children[index] as ToggleButton;
                if (toggleButton == null)
                {
                    continue;
                }

                if (toggleButton.IsChecked != false)
                {
                    bAllUnchecked = false;
                    break;
                }
            }

            return bAllUnchecked;
        }

        /// <summary>
        /// Enforces a single selection. Unchecking the other buttons fires their Unchecked
        /// handlers, but the sender is already checked, so CheckAllUnchecked is false and they
        /// return without re-checking anything.
        /// </summary>
        private void ProductButton_Checked(object sender, RoutedEventArgs e)
        {
            ToggleButton checkedToggleButton = null;
            ToggleButton toggleButton = null;
            int tag;
            int disk_id = 0;
            int previousSelectedIndex = 0;

            Console.WriteLine("ProductButton_Checked is enter.");

            checkedToggleButton = sender as ToggleButton;
            // Leaves the event unhandled when the sender is not a ToggleButton.
            if(checkedToggleButton == null)
            {
                e.Handled = false;
                return;
            }

            // This Checked event comes from ProductButton_Unchecked restoring the same button, so
            // the selection has not changed and no event is raised.
            if (this.SkipIsCheckedEvent)
            {
                this.SkipIsCheckedEvent = false;
                e.Handled = true;
                return;
            }

            // The Tag holds an int because only buttons built in InitializeDeviceInfo attach this
            // handler.
            tag = (int)checkedToggleButton.Tag;

            previousSelectedIndex = this.SelectedIndex;
            this.SelectedIndex = tag;

            for (int index = 0; index < DiskDriveStackPanel.Children.Count; index++)
            {
                toggleButton = DiskDriveStackPanel.Children[index] as ToggleButton;
                if (toggleButton == null)
                {
                    continue;
                }

                disk_id = (int)toggleButton.Tag;
                if (tag != disk_id)
                {
                    toggleButton.IsChecked = false;
                }
            }

            e.Handled = true;

            this.RaiseSelectionChangedEvent(previousSelectedIndex, tag);
        }

        /// <summary>
        /// Keeps one button checked. For example, if button 2 is checked and the user clicks it
        /// again, it becomes unchecked, no button is left checked, and it is checked again with
        /// SkipIsCheckedEvent set, so SelectedIndex stays 2 and no SelectionChanged is raised.
        /// </summary>
        private void ProductButton_Unchecked(object sender, RoutedEventArgs e)
        {
            ToggleButton uncheckedToggleButton = null;

            uncheckedToggleButton = sender as ToggleButton;
            if (uncheckedToggleButton == null)
            {
                e.Handled = false;
                return;
            }

            e.Handled = true;

            if (CheckAllUnchecked() == false)
            {
                return;
            }

            // The flag must be set before IsChecked, because the assignment raises Checked
            // synchronously.
            this.SkipIsCheckedEvent = true;
            uncheckedToggleButton.IsChecked = true;
        }

        /// <summary>
        /// Shows each arrow only when the buttons are wider than the available space and the view
        /// can still scroll that way. It returns without changes until Loaded has found the scroll
        /// bar.
        /// </summary>
        private void UpdateHorizontalScrollBarButtons()
        {
            if (m_horizontalScrollBar == null)
            {
                return;
            }

            // Sums the explicit Width of the buttons, which here comes from ButtonWidth, and their
            // left and right margins. An element with no explicit Width adds NaN, which makes the
            // comparison below false and hides both arrows.
            double totalContentWidth = 0;
            foreach (UIElement content in DiskDriveStackPanel.Children)
            {
                if (content is FrameworkElement)
                {
                    FrameworkElement fe = (FrameworkElement)content;
                    totalContentWidth += fe.Width + fe.Margin.Left + fe.Margin.Right;
                }
            }

            double scrollViewerWidth = 0;
            scrollViewerWidth = DiskDriveScrollViewer.ActualWidth;
            // The width of each visible arrow is added so the available width also counts the
            // space the arrows take up.
            if (DiskDriveLeftRepeatButton.Visibility == Visibility.Visible)
            {
                scrollViewerWidth += DiskDriveLeftRepeatButton.Width;
            }

            if (DiskDriveRightRepeatButton.Visibility == Visibility.Visible)
            {
                scrollViewerWidth += DiskDriveRightRepeatButton.Width;
            }

            // For example, 5 buttons at the default 58.82 wide with 8 on each side come to 374.1.
            // If the available width is 350, scrolling is possible, and each arrow shows only when
            // the view can still move that way.
            if (scrollViewerWidth < totalContentWidth)
            {
                bool isAtStart = false;
                bool isAtEnd = false;
                if (m_horizontalScrollBar != null)
                {
                    // Exact double comparisons against the scroll bar range decide whether the
                    // view is at either end.
                    if (m_horizontalScrollBar.Value == m_horizontalScrollBar.Maximum)
                    {
                        isAtEnd = true;
                    }

                    if (m_horizontalScrollBar.Value == m_horizontalScrollBar.Minimum)
                    {
                        isAtStart = true;
                    }
                }

                DiskDriveLeftRepeatButton.Visibility = isAtStart ? Visibility.Collapsed : Visibility.Visible;
                DiskDriveRightRepeatButton.Visibility = isAtEnd ? Visibility.Collapsed : Visibility.Visible;
            }
            else // Scrolling is not possible, disable both buttons
            {
                DiskDriveLeftRepeatButton.Visibility = Visibility.Collapsed;
                DiskDriveRightRepeatButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Caches the template's horizontal scroll bar, which later updates need, and runs the
        /// first arrow update once the template exists.
        /// </summary>
        private void DiskDriveScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            ScrollViewer diskDriveScrollViewer = null;

            diskDriveScrollViewer = sender as ScrollViewer;
            if (diskDriveScrollViewer == null)
            {
                return;
            }

            m_horizontalScrollBar = diskDriveScrollViewer.Template.FindName("PART_HorizontalScrollBar", diskDriveScrollViewer) as ScrollBar;

            m_leftButton = m_horizontalScrollBar.Template.FindName("PART_LeftButton", m_horizontalScrollBar) as RepeatButton;
            m_rightButton = m_horizontalScrollBar.Template.FindName("PART_RightButton", m_horizontalScrollBar) as RepeatButton;

            UpdateHorizontalScrollBarButtons();
        }

        /// <summary>
        /// A resize can change whether the content fits, so arrow visibility is recomputed.
        /// </summary>
        private void DiskDriveScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateHorizontalScrollBarButtons();
        }

        /// <summary>
        /// Scrolling by the arrows or otherwise moves the view, which can reach an end, so arrow
        /// visibility is recomputed.
        /// </summary>
        private void DiskDriveScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateHorizontalScrollBarButtons();
        }

        /// <summary>
        /// Scrolls one line left. The resulting ScrollChanged hides this arrow once the start is
        /// reached.
        /// </summary>
        private void DiskDriveLeftRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            DiskDriveScrollViewer.LineLeft();
        }

        /// <summary>
        /// Scrolls one line right. The resulting ScrollChanged hides this arrow once the end is
        /// reached.
        /// </summary>
        private void DiskDriveRightRepeatButton_Click(object sender, RoutedEventArgs e)
        {
            DiskDriveScrollViewer.LineRight();
        }
    }
}

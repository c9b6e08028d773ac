/*
 * Hosts one wizard menu item at a time and turns its requests and the Back/Next button clicks into
 * a single yes/no callback. Show takes a MenuItemBase page, two button start states and the
 * callback, binds the item's title and UI, sets up both buttons, and then calls the item's
 * ShowNext. Clicks and the item's OpRequest events both go through PerformBackClick or
 * PerformNextClick, which call the stored callback with false or true. Clear detaches the item and
 * drops the callback, after which clicks do nothing. The public properties raise PropertyChanged
 * so the XAML bindings follow them.
 */
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.ItemManipulationWizard.MenuItems;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace GarviNia.ModelTree
{
    public partial class CustomPage : UserControl, IEditorControl, INotifyPropertyChanged
    {
        #region Поля и свойства
        /// <summary>
        /// Defaults to 12.0. Show copies it to the active item, and SetFontSize passes it on to the
        /// hosted UI.
        /// </summary>
        public static readonly DependencyProperty FontSizeMProperty =
          DependencyProperty.Register("FontSizeM", typeof(double), typeof(CustomPage), new PropertyMetadata(12.0));

        /// <summary>
        /// Set by Show and called with true for Next and false for Back. It is null after Clear, so
        /// clicks are then ignored.
        /// </summary>
        private Action<bool> _callBackRes;

        private MenuItemBase _activeItem = null;

        private string _title = "";

        private UIElement _ui = null;

        private string _backText = "";

        private bool _backEnabled = false;

        private Visibility _backVisible = Visibility.Collapsed;

        private string _nextText = "";

        private bool _nextEnabled = false;

        private Visibility _nextVisible = Visibility.Collapsed;

        private MenuItemBase ActiveItem
        {
            get { return _activeItem; }
            set
            {
                // Unsubscribing from the previous item before replacing it keeps an item that is
                // no longer shown from moving the page on.
                if (_activeItem != null) _activeItem.OpRequest -= OpRequest;
                _activeItem = value;
                if (_activeItem != null)
                {
                    // The header text is whatever the item's ToString returns.
                    Title = _activeItem.ToString();
                    UI = _activeItem.UI;
                    _activeItem.OpRequest += OpRequest;
                }
                else
                {
                    // Only the null case hides the buttons. A non-null item leaves the button
                    // state alone, and Show sets it right after.
                    Title = "";
                    UI = null;
                    BackVisible = Visibility.Collapsed;
                    NextVisible = Visibility.Collapsed;
                }
            }
        }
        #endregion

        #region INPC Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Свойства для интерфейся, привязка

        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public UIElement UI
        {
            get { return _ui; }
            set
            {
                _ui = value;
                OnPropertyChanged("UI");
            }
        }

        public string BackText
        {
            get { return _backText; }
            set
            {
                _backText = value;
                OnPropertyChanged("BackText");
            }
        }

        public bool BackEnabled
        {
            get { return _backEnabled; }
            set
            {
                _backEnabled = value;
                OnPropertyChanged("BackEnabled");
            }
        }

        public Visibility BackVisible
        {
            get { return _backVisible; }
            set
            {
                _backVisible = value;
                OnPropertyChanged("BackVisible");
            }
        }

        public string NextText
        {
            get { return _nextText; }
            set
            {
                _nextText = value;
                OnPropertyChanged("NextText");
            }
        }

        public bool NextEnabled
        {
            get { return _nextEnabled; }
            set
            {
                _nextEnabled = value;
                OnPropertyChanged("NextEnabled");
            }
        }

        public Visibility NextVisible
        {
            get { return _nextVisible; }
            set
            {
                _nextVisible = value;
                OnPropertyChanged("NextVisible");
            }
        }
        #endregion

        public CustomPage()
        {
            InitializeComponent();
        }

        #region Методы запуска/остановки

        /// <summary>
        /// Returns false and clears the page when iPage is not a MenuItemBase. The item is assigned
        /// first, then the buttons and callback are set, and ShowNext runs last. Because of this
        /// order, an OpRequest raised during ShowNext already sees the new callback and button
        /// state. iBtn1 configures Back and iBtn2 configures Next.
        /// </summary>
        public bool Show(object iPage, BtnStartState iBtn1, BtnStartState iBtn2, Action<bool> iCallbackRes)
        {
            if (iPage is MenuItemBase)
            {
                ActiveItem = (MenuItemBase)iPage;
                ActiveItem.FontSizeM = FontSizeM;
                BackText = iBtn1.Text;
                BackEnabled = iBtn1.Enabled;
                BackVisible = iBtn1.Visible;
                NextText = iBtn2.Text;
                NextEnabled = iBtn2.Enabled;
                NextVisible = iBtn2.Visible;
                _callBackRes = iCallbackRes;
                ActiveItem.ShowNext();
                return true;
            }
            else
            { Clear(); return false; }
        }

        /// <summary>
        /// Setting ActiveItem to null also unsubscribes from the item and hides both buttons.
        /// </summary>
        public void Clear()
        {
            ActiveItem = null;
            _callBackRes = null;
        }
        #endregion

        #region Обработка событий

        // нажатие на кнопку відміна
        private void Back_Click(object sender, RoutedEventArgs e)
        {
            PerformBackClick();
        }

        // нажатие на кнопку продовжити
        private void Next_Click(object sender, RoutedEventArgs e)
        {
            PerformNextClick();
        }

        // обработка сообщений от менюшки
        private void OpRequest(object sender, EventArgs e)
        {
            // Events without OpEventArgs are ignored. ChangeEnabled updates both buttons' enabled
            // flags. Next and Back take the same path as the button clicks, without checking those
            // flags. ItemSelected does nothing here.
            if (e is OpEventArgs)
            {
                var args = e as OpEventArgs;
                switch (args.OpType)
                {
                    case eOperation.ChangeEnabled:
                        NextEnabled = args.NextEnabled;
                        BackEnabled = args.BackEnabled;
                        break;
                    case eOperation.Next:
                        PerformNextClick();
                        break;
                    case eOperation.Back:
                        PerformBackClick();
                        break;
                    case eOperation.ItemSelected:
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        private void PerformBackClick()
        {
            if (_callBackRes != null) _callBackRes(false);
        }

        private void PerformNextClick()
        {
            if (_callBackRes != null) _callBackRes(true);
        }

        /// <summary>
        /// Read-only start state for one wizard button. Show copies its fields into the Back or
        /// Next binding properties.
        /// </summary>
        public struct BtnStartState
        {
            public readonly string Text;
            public readonly bool Enabled;
            public readonly Visibility Visible;

            public BtnStartState(string iText, bool iEnabled, Visibility iVisible)
            {
                Text = iText;
                Enabled = iEnabled;
                Visible = iVisible;
            }
        }

        /// <summary>
        /// A size of zero or less keeps the current FontSizeM. For example, SetFontSize(14) when
        /// FontSizeM is 12 sets it to 14 and pushes 14 to UI if UI is an IEditorControl.
        /// SetFontSize() only reapplies the current size to UI.
        /// </summary>
        public void SetFontSize(double size = 0)
        {
            if ((size > 0) && (FontSizeM != size)) FontSizeM = size;
            if (UI is IEditorControl) (UI as IEditorControl).FontSizeM = FontSizeM;
        }

    }
}

/*
 * Shows a drop-down list under the text box with the node names offered by its NodeNameViewModel
 * data context, and refreshes it on each text change while the box has keyboard focus. A popup
 * built once in the constructor owns the list. Down moves focus into the list, and a click or
 * Enter there copies the selected name into the box and closes the popup. Escape closes the popup
 * and leaves the text as it is.
 */
#region using Directives

using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using ZENMEREX.NCapture.IE.Extension.ViewModels;

#endregion using Directives

namespace ZENMEREX.NCapture.IE.Extension.Controls.AutoComplete
{
    /// <summary>
    /// A TextBox that offers, in a drop-down list, the previously used node names of its <see cref="NodeNameViewModel"/>.
    /// </summary>
    public class AutoCompleteTextBox : TextBox
    {
        #region Fields

        private readonly Popup mySuggestionPopup;

        private readonly ListBox mySuggestionList;

        #endregion Fields

        #region Constructors

        public AutoCompleteTextBox()
        {
            mySuggestionList = new ListBox { MinWidth = 150, MaxHeight = 150 };
            mySuggestionList.MouseUp += (aSender, anEventArgs) => AcceptSuggestion();
            mySuggestionList.KeyDown += HandleSuggestionListKeyDown;
            // StaysOpen false lets a click outside the popup close it.
            mySuggestionPopup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false, Child = mySuggestionList };
        }

        #endregion Constructors

        #region Event Handlers

        protected override void OnTextChanged(TextChangedEventArgs anEventArgs)
        {
            base.OnTextChanged(anEventArgs);

            var nodeName = DataContext as NodeNameViewModel;
            // Suggestions come only while the user is typing here. Text set while focus is in the
            // list, as AcceptSuggestion does before calling Focus, gives an empty list and keeps
            // the popup shut.
            List<string> suggestions = nodeName != null && IsKeyboardFocused ? nodeName.PreviouslyUsedNodeNames.ToList() : new List<string>();
            mySuggestionList.ItemsSource = suggestions;
            mySuggestionPopup.IsOpen = suggestions.Count > 0;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs anEventArgs)
        {
            base.OnPreviewKeyDown(anEventArgs);

            if (anEventArgs.Key == Key.Down && mySuggestionPopup.IsOpen)
            {
                // Selecting the first entry before moving focus gives Enter an item to accept at
                // once; Handled stops the text box from also acting on Down.
                mySuggestionList.SelectedIndex = 0;
                mySuggestionList.Focus();
                anEventArgs.Handled = true;
            }
            else if (anEventArgs.Key == Key.Escape)
            {
                mySuggestionPopup.IsOpen = false;
            }
        }

        private void HandleSuggestionListKeyDown(object aSender, KeyEventArgs anEventArgs)
        {
            if (anEventArgs.Key == Key.Enter)
            {
                AcceptSuggestion();
                anEventArgs.Handled = true;
            }
        }

        private void AcceptSuggestion()
        {
            var suggestion = mySuggestionList.SelectedItem as string;
            mySuggestionPopup.IsOpen = false;
            if (suggestion != null)
            {
                Text = suggestion;
                // Puts the caret after the accepted name so typing goes on at its end.
                CaretIndex = Text.Length;
                Focus();
            }
        }

        #endregion Event Handlers
    }
}

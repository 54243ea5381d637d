/*
 * A WrapPanel that runs its bound Command once it has loaded, passing CommandParameter, but only
 * if the command's CanExecute allows it. It implements ICommandSource through three registered
 * dependency properties, so XAML can bind Command, CommandParameter and CommandTarget. The load
 * handler reads only Command and CommandParameter.
 */
#region using Directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#endregion using Directives

namespace ZENMEREX.NCapture.IE.Extension.Controls
{
    /// <summary>
    /// A custom WrapPanel that executes its bound Command when it is Loaded.
    /// </summary>
    public class NCaptureWrapPanel : WrapPanel, ICommandSource
    {
        #region DependencyProperty Declarations

        /// <summary>
        /// Used to store actual value of Command property.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(NCaptureWrapPanel));

        /// <summary>
        /// Used to store actual value of CommandParameter property.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(NCaptureWrapPanel));

        /// <summary>
        /// Used to store actual value of CommandTarget property.
        /// </summary>
        public static readonly DependencyProperty CommandTargetProperty =
            DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(NCaptureWrapPanel));

        #endregion DependencyProperty Declarations

        #region Constructors

        public NCaptureWrapPanel()
            : base()
        {
            // The handler is attached for the panel's lifetime, so the command runs on every
            // Loaded event, and WPF can raise Loaded again when the panel re-enters the visual
            // tree.
            Loaded += HandleControlLoaded;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The CLR property wrappers read and write the dependency properties, so values set by
        /// binding and values set in code are the same values.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public IInputElement CommandTarget
        {
            get { return (IInputElement)GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }

        #endregion Properties

        #region Event Handlers

        private void HandleControlLoaded(object aSender, RoutedEventArgs anEventArgs)
        {
            // A null Command does nothing; CanExecute is checked with the same parameter that is
            // later passed to Execute.
            ICommand theCommand = Command;
            if (theCommand != null)
            {
                object theParameter = CommandParameter;
                if (theCommand.CanExecute(theParameter))
                {
                    theCommand.Execute(theParameter);
                }
            }
        }

        #endregion Event Handlers
    }
}

#region using Directives

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

#endregion using Directives

namespace ZENMEREX.NCapture.IE.Extension.Converters
{
    /// <summary>
    /// Converts using a opposite one to another.
    /// e.g. if true we get false, and vice a versa
    /// </summary>
    public class OppositeBooleanValueConverter : IValueConverter
    {
        /// <summary>
        /// convert source value to target value:
        /// bool{@link false} if value is {@link true}
        /// bool{@link true} if value is {@link false}
        /// </summary>
        /// <param name="aValue">value of type {@link Boolean}</param>
        /// <param name="aTargetType">target type of conversion</param>
        /// <param name="aParameter">optional parameters</param>
        /// <param name="aCultureInfo">culture information</param>
        /// <returns>true if value is false, false if value is true</returns>
        /// <exception cref="ArgumentNullException">
        /// if aValue is null
        /// </exception>
        /// <exception cref="InvalidCastException">
        /// if aValue is not type of {@link Boolean}
        /// </exception>
        public object Convert(object aValue, Type aTargetType, object aParameter, CultureInfo aCultureInfo)
        {
            // A null source value throws here instead of mapping to a default.
            // VisibilityConverter, by contrast, maps null to Hidden.
            if (aValue == null)
            {
                throw new ArgumentNullException("aValue");
            }
            // bool is sealed, so this exact type check accepts every boxed bool. A boxed bool?
            // arrives as bool or null.
            if (aValue.GetType() != typeof(bool))
            {
                throw new InvalidCastException("Parameter aValue expected to be of type bool/Boolean");
            }
            // For example, true gives false and false gives true.
            return !((bool)aValue);
        }

        /// <summary>
        /// convert opposite bool value to Boolean value.
        /// </summary>
        /// <param name="aValue">value of type {@link Boolean}</param>
        /// <param name="aTargetType">target type of conversion</param>
        /// <param name="aParameter">optional parameters</param>
        /// <param name="aCultureInfo">culture information</param>
        /// <returns>true if value is false, false if value is true</returns>
        /// <exception cref="NotImplementedException">not intended for one-way binding</exception>
        public object ConvertBack(object aValue, Type aTargetType, object aParameter, CultureInfo aCultureInfo)
        {
            // Because this always throws, bindings using this converter must be OneWay.
            throw new NotImplementedException(
                "OppositeBooleanValueConverter only intended for one-way binding");
        }
    }

    /// <summary>
    /// Converter to convert {@link Boolean} type to {@link Visibility}
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// convert from Boolean to Visibility
        /// </summary>
        /// <param name="aValue">Boolean to convert from</param>
        /// <param name="aTargetType">Target type of conversion</param>
        /// <param name="aParameter">optional parameters</param>
        /// <param name="aCultureInfo">Culture information for conversion</param>
        /// <returns>{@link Visibility.Visible} if aValue is true else {@link Visibility.Hidden}</returns>
        public object Convert(object aValue, Type aTargetType, object aParameter, CultureInfo aCultureInfo)
        {
            // The as-cast yields null for both null and non-bool input, so either one ends up
            // Hidden.
            bool? visible = aValue as bool?;

            // Only a true value gives Visible. False, null or a string like "true" give Hidden,
            // which still reserves layout space, unlike Collapsed.
            return visible != null && (bool) visible ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Not Supported in one way binding
        /// </summary>
        /// <param name="aValue">Visibility to convert from</param>
        /// <param name="aTargetType">Target type of conversion</param>
        /// <param name="aParameter">optional parameters</param>
        /// <param name="aCultureInfo">Culture information for conversion</param>
        /// <returns>object</returns>
        public object ConvertBack(object aValue, Type aTargetType, object aParameter, CultureInfo aCultureInfo)
        {
            // This always throws, so TwoWay bindings fail when the target changes.
            throw new NotImplementedException();
        }
    }
}

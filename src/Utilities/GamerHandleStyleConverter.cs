/*
 * Chooses the gamer handle text box style for a multi-binding: the watermark style while the text
 * equals the placeholder resource, and the default style otherwise.
 */
using IXVEVO.Omen.Features.Services.Login.Management.Properties;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IXVEVO.Omen.Features.Services.Login.Management.Utilities
{
    internal class GamerHandleStyleConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The bindings must supply, in order, the handle text, the default style and the
            // watermark style.
            String gamerHandle = values[0] as String;//GamerHandle value
            Style TextBoxStyle = values[1] as Style;//default style of the texBBox
            Style WaterMarkStyle = values[2] as Style;//style of the textbox when watermark is added
            if (!gamerHandle.Equals(Resources.Account_Placeholder_GamerHandle))
            {
                return TextBoxStyle;
            }
            else
            {
                return WaterMarkStyle;
            }

        }
        /// <summary>
        /// The binding is one-way, so converting back is not supported.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Turns a message type name into a command. When the command runs, it creates that message by
 * reflection, passing the converter and the bound parameter as constructor arguments, then
 * publishes it on the messenger resolved at that moment.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Plugins.Messenger;

namespace EvriRia.Core.Messages
{
	public class CommandToMessageValueConverter : MvxValueConverter<string,ICommand>
	{
        protected override ICommand Convert(string typeName, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return new MvxCommand(() =>
			{
                var publisher = Mvx.Resolve<IMvxMessenger>();
                publisher.Publish((MvxMessage)Activator.CreateInstance(Type.GetType(typeName), this, parameter));
			});
		}
	}
}

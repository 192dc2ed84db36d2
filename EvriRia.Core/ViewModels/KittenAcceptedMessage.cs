using Ralvavex.RenroZo.Audit.Model;
using MvvmCross.Plugins.Messenger;
using System;


namespace EvriRia.Core.ViewModels
{
    public class Pub
    {
        public event EventHandler<Detail> OnChange = (object d, Detail e) => { };

        public void Raise(Detail aDetail)
        {
            OnChange(this, aDetail);
        }
    }
    
    public class KittenAcceptedMessage : MvxMessage
    {
        public KittenAcceptedMessage(object sender, object item)
            : base(sender)
        {
            Kitten = (Detail)item;
            App.Pub.Raise(Kitten);
        }

        public Detail Kitten { get; set; }
    }
}

/*
 * Broadcasts accepted details. Constructing ItemAcceptedMessage casts the item to Detail and
 * raises App.Pub. OnChange starts with an empty handler, so Raise works with no subscribers.
 */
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
    
    public class ItemAcceptedMessage : MvxMessage
    {
        public ItemAcceptedMessage(object sender, object item)
            : base(sender)
        {
            Item = (Detail)item;
            App.Pub.Raise(Item);
        }

        public Detail Item { get; set; }
    }
}

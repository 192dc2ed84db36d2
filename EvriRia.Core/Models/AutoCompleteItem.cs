/*
 * Backs an autocomplete box over either users or customers. Each constructor builds a list of
 * display keys plus a parallel list of one-entry dictionaries that map each key back to its
 * object. Setting CurrentTextHint filters the keys and publishes the matches through
 * AutoCompleteSuggestions. Every property setter raises PropertyChanged without checking whether
 * the value actually changed.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace EvriRia.Core.Models
{
	public class AutoCompleteItem : INotifyPropertyChanged
	{
		ObservableCollection<string> AutoCompleteList;
		ObservableCollection<Dictionary<string,object>> ObjectAutoCompleteList = new ObservableCollection<Dictionary<string,object>>();

		public AutoCompleteItem(List<AuditUser> items)
		{
			LoadAutoCompleteList(items);
		}

		public AutoCompleteItem(List<Customer> items)
		{
			LoadAutoCompleteList(items);
		}

		void LoadAutoCompleteList(List<AuditUser> items)
		{
			AutoCompleteList = new ObservableCollection<string>();
			foreach(AuditUser item in items)
			{
				string key = item.Name;
				AutoCompleteList.Add(key);
				Dictionary<string,object> o = new Dictionary<string,object>();
				o.Add(key,item);
				ObjectAutoCompleteList.Add(o);
			}
		}

		void LoadAutoCompleteList(List<Customer> items)
		{
			AutoCompleteList = new ObservableCollection<string>();
			foreach(Customer item in items)
			{
				// Customer key example: Name 'North' with CustId '12' gives 'North(12)', without
				// the hyphen and space that FormattedCustId adds.
				string key = item.Name + "(" + item.CustId + ")";
				AutoCompleteList.Add(key);
				Dictionary<string,object> o = new Dictionary<string,object>();
				o.Add(key,item);
				ObjectAutoCompleteList.Add(o);
			}
		}

		#region INPC
		public event PropertyChangedEventHandler PropertyChanged;
		protected void RaisePropertyChanged(string propertyName)
		{
			// Copying the handler first means a subscriber removed between the null check and the
			// call cannot cause a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			if(handler != null)
			{
				handler(this,new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		private string _audittarget;

		public string AuditTarget
		{
			get
			{
				return _audittarget;
			}
			set
			{
				_audittarget = value;
				RaisePropertyChanged("AuditTarget");
			}
		}

		private string _customers;

		public string Customers
		{
			get
			{
				return _customers;
			}
			set
			{
				_customers = value;
				RaisePropertyChanged("Customers");
			}
		}

		private object _SelectedObject;

		public object SelectedObject
		{
			get
			{
				return _SelectedObject;
			}
			private set
			{
				// Takes the first dictionary that holds the key, so when display keys are
				// duplicated the earliest loaded item is selected.
				object o = new object();

				(from d in ObjectAutoCompleteList where d.ContainsKey((string)value) select d).FirstOrDefault().TryGetValue((string)value,out o);
				_SelectedObject = o;
				RaisePropertyChanged("SelectedObject");
			}
		}


		private string _currentTextHint;

		public string CurrentTextHint
		{
			get
			{
				return _currentTextHint;
			}
			set
			{

				if(string.IsNullOrEmpty(value))
				{
					_currentTextHint = null;
					SetSuggestionsEmpty();
					return;
				}

				_currentTextHint = value;
				// Only the trimmed length is checked; matching uses the untrimmed hint, so ' ab'
				// passes the check but needs a key containing ' AB'.
				if(_currentTextHint.Trim().Length < 2)
				{
					SetSuggestionsEmpty();
					return;
				}

				// A case-insensitive substring match through ToUpper: the hint 'no' matches
				// 'North(12)'. Null keys are treated as empty and never match.
				var ac = (from i in AutoCompleteList where (i ?? "").ToUpper().Contains(_currentTextHint.ToUpper()) select i);

				if(ac.Any())
				{
					AutoCompleteSuggestions = ac.ToList();
					return;
				}
				SetSuggestionsEmpty();
			}
		}

		private void SetSuggestionsEmpty()
		{
			AutoCompleteSuggestions = new List<string>();
		}


		private List<string> _autoCompleteSuggestions = new List<string>();

		public List<string> AutoCompleteSuggestions
		{
			get
			{
				// Never returns null, even after null has been assigned.
				if(_autoCompleteSuggestions == null)
				{
					_autoCompleteSuggestions = new List<string>();
				}
				return _autoCompleteSuggestions;
			}
			set
			{
				_autoCompleteSuggestions = value;
				RaisePropertyChanged("AutoCompleteSuggestions");
			}
		}
	}
}

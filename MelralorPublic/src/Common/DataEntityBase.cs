/*
 * Base for serializable data objects that raise property-change notifications and keep a lazily
 * created, non-serialized list of errors. Errors enter through AddErrorInfo, which skips null
 * errors and any whose message is already listed. Adding or clearing raises a change notification
 * for ContainsSevereError, so bindings re-read that computed flag. The handler field and the list
 * are both marked NonSerialized, so subscribers and errors are not carried through serialization.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Melralor.Public.Threading;

namespace Melralor.Public.Common
{
  [Serializable]
  public abstract class DataEntityBase : INotifyPropertyChanged
  {
    [NonSerialized]
    private PropertyChangedEventHandler _PropertyChanged;

    public event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
        var propertyChangedEventHandler = _PropertyChanged;
        PropertyChangedEventHandler prev;

        // Lock-free subscribe: combine against a snapshot, and CompareExchange stores the result
        // only if the field still holds that snapshot; otherwise it retries with the value another
        // thread just wrote.
        do
        {
          prev = propertyChangedEventHandler;
          var next = (PropertyChangedEventHandler)Delegate.Combine(prev, value);
          propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, next, prev);
        } while (propertyChangedEventHandler != prev);
      }
      remove
      {
        var propertyChangedEventHandler = _PropertyChanged;
        PropertyChangedEventHandler prev;

        do
        {
          prev = propertyChangedEventHandler;
          var next = (PropertyChangedEventHandler)Delegate.Remove(prev, value);
          propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, next, prev);
        } while (propertyChangedEventHandler != prev);
      }
    }

    protected virtual void OnPropertyChanged(string propertyName)
    {
      // The local copy keeps a concurrent unsubscribe between the null check and the call from
      // leaving a null handler.
      var handler = _PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }

    [NonSerialized]
    private ObservableCollectionFT<Error> errorList;
    public ObservableCollectionFT<Error> ErrorList
    {
      get
      {
        if (errorList == null)
        {
          // The second null check under the lock stops two threads from each creating a list.
          lock (this) if (errorList == null)
            {
              errorList = new ObservableCollectionFT<Error>();
            }
        }
        return errorList;
      }
    }

    public void AddErrorInfo(Error error)
    {
      bool addedNewError = false;
      // The duplicate check and the add share one lock, so two callers with the same message
      // cannot both add it.
      lock (this)
      {
        if (error != null)
        {
          if (!ContainsErrorMessage(error.Message))
          {
            ErrorList.Add(error);
            addedNewError = true;
          }
        }
      }

      // The notification is raised after the lock is released.
      if (addedNewError)
        OnPropertyChanged("ContainsSevereError");
    }

    private bool ContainsErrorMessage(string errorMessage)
    {
      // Duplicates are judged by Message alone, so a warning with a given message blocks a later
      // error with the same text.
      Error foundError = ErrorList.FirstOrDefault(e => e.Message == errorMessage);
      if (foundError != null)
        return true;
      return false;
    }

    public void ClearErrors()
    {
      if (ErrorList.Count > 0)
      {
        ErrorList.Clear();
        OnPropertyChanged("ContainsSevereError");
      }
    }

    public bool ContainsSevereError
    {
      get
      {
        // True when at least one listed error has ERROR severity.
        return ErrorList.Where(e => e.ErrorSeverity == ErrorSeverity.ERROR).Count() > 0;
      }
    }

    protected DataEntityBase()
    {
    }
  }
}

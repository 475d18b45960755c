/*
 * Base for serializable view models, giving property-change notification with the same lock-free
 * subscription pattern, a debug-only check of property names, and a Dispose that forwards to an
 * overridable hook. Subclasses raise changes through OnPropertyChanged and release their own
 * resources by overriding OnDispose.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Melralor.Public.Common
{
  [Serializable]
  public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
  {
    protected ViewModelBase()
    {
    }

    public virtual string CLRObjectDisplayName { get; protected set; }

    /// <summary>
    /// Calls to this method are compiled only in DEBUG builds; it looks the name up among the
    /// object's properties through TypeDescriptor and throws when none matches.
    /// </summary>
    [Conditional("DEBUG"), DebuggerStepThrough]
    public void VerifyPropertyName(string propertyName)
    {
      // Verify that the property name matches a real, 
      // public, instance property on this object.
      if (TypeDescriptor.GetProperties(this)[propertyName] == null)
      {
        string msg = "Invalid property name: " + propertyName;

        throw new Exception(msg);
      }
    }

    protected virtual bool ThrowOnInvalidPropertyName { get; private set; }

    [NonSerialized]
    private PropertyChangedEventHandler _PropertyChanged;

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
    {
      add
      {
        var propertyChangedEventHandler = _PropertyChanged;
        PropertyChangedEventHandler prev;

        // Retries until CompareExchange confirms no other thread changed the field between the
        // snapshot and the write.
        do
        {
          prev = propertyChangedEventHandler;
          var next = (PropertyChangedEventHandler) System.Delegate.Combine(prev, value);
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
          var next = (PropertyChangedEventHandler) System.Delegate.Remove(prev, value);
          propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, next, prev);
        } while (propertyChangedEventHandler != prev);
      }
    }

    protected virtual void OnPropertyChanged(string propertyName)
    {
      // Snapshot so a handler removed on another thread cannot become null after the check.
      var handler = _PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Nothing guards repeated calls, so OnDispose runs every time Dispose is called.
    /// </summary>
    public void Dispose()
    {
      this.OnDispose();
    }

    protected virtual void OnDispose()
    {
    }
  }
}

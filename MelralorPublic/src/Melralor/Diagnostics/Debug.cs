/*
 * Collects timestamped log lines from any thread into one static buffer and shows them in a bound
 * view. WriteLine and Clear change the buffer under a lock on the Debug type. The view sees new
 * text only after UpdateViewCommand copies a snapshot into GeneratedText and raises its change
 * notification. GeneratedTextRaw reads the live buffer directly.
 */
using Melralor.Public.Common;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Input;

namespace Melralor.Diagnostics
{
    public class Debug : Melralor.Public.Common.ViewModelBase
    {
        /// <summary>
        /// This is created on the first read of Instance, and the getter takes no lock.
        /// </summary>
        private static Debug instance = null;
        public static Debug Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Debug();
                }
                return instance;
            }
        }

        private string generatedText;
        public string GeneratedText
        {
            // Reads and writes go to the Instance object's field, so every Debug object shares one
            // snapshot.
            get { return Instance.generatedText; }
            set { Instance.generatedText = value; }
        }

        static StringBuilder sBuilder = null;
        /// <summary>
        /// The buffer is created once for the type, before any static member runs, so WriteLine
        /// works without touching Instance.
        /// </summary>
        static Debug()
        {
            sBuilder = new StringBuilder();
        }

        private RelayCommand<Debug> _updateViewCommand;
        public ICommand UpdateViewCommand
        {
            get
            {
                if (_updateViewCommand == null)
                {
                    _updateViewCommand = new RelayCommand<Debug>((cvm) =>
                    {
                        Instance.UpdateDisplayBuffer();
                    }, (cvm) => { return true; });
                    
                }
                return _updateViewCommand;
            }
        }

        private RelayCommand<Debug> _ClearBufferCommand;
        public ICommand ClearBufferCommand
        {
            get
            {
                if (_ClearBufferCommand == null)
                {
                    _ClearBufferCommand = new RelayCommand<Debug>((cvm) =>
                    {
                        Clear();
                    }, (cvm) => { return true; });

                }
                return _ClearBufferCommand;
            }
        }

        

        private void UpdateDisplayBuffer()
        {
            // This takes the same lock as WriteLine and Clear, so the snapshot never holds a
            // half-appended line.
            lock (typeof(Debug))
            {
                Instance.GeneratedText = sBuilder.ToString();
            }
            // This tells bindings to read the new snapshot.
            OnPropertyChanged("GeneratedText");
        }

        public static string GeneratedTextRaw
        {
            get { lock (typeof(Debug)) return sBuilder.ToString(); }
        }

        public static void WriteLine(string text)
        {
            int tid = System.Threading.Thread.CurrentThread.ManagedThreadId;
            DateTime dt = DateTime.Now;
            lock (typeof(Debug))
            {
                // Milliseconds are appended without padding, so 5 ms shows as ":5" and 50 ms as
                // ":50".
                sBuilder.AppendLine(dt.ToLongTimeString() + ":" + dt.Millisecond + " [ ThreadId: " + tid + " ]: " + text);
            }
        }

        public static void Clear()
        {
            lock (typeof(Debug))
            {
                // This empties the buffer only, and GeneratedText keeps its last snapshot until
                // the next update.
                sBuilder.Remove(0, sBuilder.Length);
            }
        }

        /// <summary>
        /// Logs a warning, naming the caller, when called from a background thread.
        /// </summary>
        public static void WarnIfThreadBackground()
        {
            if (System.Threading.Thread.CurrentThread.IsBackground)
            {
                // Frame 1 is the method that called this one, so the log names the caller rather
                // than this method.
                WriteLine("Warning: called from a background thread: " + new System.Diagnostics.StackFrame(1).GetMethod());
            }
        }


    }
}

/*
 * Holds the editable document-summary fields (title, comment, subject, authors and keywords) for a
 * metadata edit screen, each paired with its own MetadataEditMode. Each text and per-field mode
 * setter stores the value and raises a notification named after the property. Because there is no
 * check for an unchanged value, setting the same value still notifies. KeywordsDictionary,
 * SelItemCount and GlobalEditMode are plain auto-properties that raise no notification here.
 */
using System.Collections.Generic;
using Melralor.Public.Common;

namespace Melralor.Public.FileDomain.Metadata
{
    public class MetadataEditViewModel : ViewModelBase
    {
        #region PUBLIC PROPERTIES

        /// <summary>
        /// Plain list reference; replacing it or changing its items raises no change notification.
        /// </summary>
        public List<string> KeywordsDictionary { get; set; }
        /// <summary>
        /// Count of selected items as set by the caller; no notification on change.
        /// </summary>
        public int SelItemCount{ get; set; }

        /// <summary>
        /// Notification names are string literals, so renaming a property without updating its
        /// string leaves bindings listening for the old name.
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
                OnPropertyChanged("Title");
            }
        }
        public string Comment
        {
            get
            {
                return comment;
            }
            set
            {
                comment = value;
                OnPropertyChanged("Comment");
            }
        }
        public string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
                OnPropertyChanged("Subject");
            }
        }
        public string Authors
        {
            get
            {
                return authors;
            }
            set
            {
                authors = value;
                OnPropertyChanged("Authors");
            }
        }
        public string Keywords
        {
            get
            {
                return keywords;
            }
            set
            {
                keywords = value;
                OnPropertyChanged("Keywords");
            }
        }

        /// <summary>
        /// Each of the five fields has its own mode, kept separate from GlobalEditMode.
        /// </summary>
        public MetadataEditMode TitleEditMode
        {
            get
            {
                return titleEditMode;
            }
            set
            {
                titleEditMode = value;
                OnPropertyChanged("TitleEditMode");
            }
        }
        public MetadataEditMode CommentEditMode
        {
            get
            {
                return commentEditMode;
            }
            set
            {
                commentEditMode = value;
                OnPropertyChanged("CommentEditMode");
            }
        }
        public MetadataEditMode SubjectEditMode
        {
            get
            {
                return subjectEditMode;
            }
            set
            {
                subjectEditMode = value;
                OnPropertyChanged("SubjectEditMode");
            }
        }
        public MetadataEditMode AuthorsEditMode
        {
            get
            {
                return authorsEditMode;
            }
            set
            {
                authorsEditMode = value;
                OnPropertyChanged("AuthorsEditMode");
            }
        }

        public MetadataEditMode KeywordsEditMode
        {
            get
            {
                return keywordsEditMode;
            }
            set
            {
                keywordsEditMode = value;
                OnPropertyChanged("KeywordsEditMode");
            }
        }

        /// <summary>
        /// Unlike the per-field modes, changing this raises no notification.
        /// </summary>
        public MetadataEditMode GlobalEditMode { get; set; }

        #endregion



        #region PRIVATE MEMBERS
        /// <summary>
        /// Backing fields; the strings start null and the modes start at the enum's default value.
        /// </summary>
        string title;
        string comment;
        string subject;
        string authors;
        string keywords;

        MetadataEditMode titleEditMode;
        MetadataEditMode commentEditMode;
        MetadataEditMode subjectEditMode;
        MetadataEditMode authorsEditMode;
        MetadataEditMode keywordsEditMode;
        #endregion
    }
}

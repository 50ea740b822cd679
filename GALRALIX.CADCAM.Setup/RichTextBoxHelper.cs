namespace GALRALIX.CADCAM.Setup
{
    using System;
    using System.IO;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;

    /// <summary>
    /// Attached property that mirrors a RichTextBox document to and from an RTF string.
    /// </summary>
    internal class RichTextBoxHelper : DependencyObject
    {
        #region Attached Properties

        /// <summary>
        /// Set while an edit is written back, so that the changed callback keeps the document.
        /// </summary>
        private static bool writingBack;

        public static DependencyProperty DocumentRtfProperty = DependencyProperty.RegisterAttached("DocumentRtf",
            typeof(String), typeof(RichTextBoxHelper), new FrameworkPropertyMetadata
            {
                BindsTwoWayByDefault = true,
                PropertyChangedCallback = (richTextBoxObject, e) =>
                {
                    if (writingBack) {
                        return;
                    }

                    // Assumes the target is a RichTextBox. Any other element throws
                    // InvalidCastException.
                    RichTextBox richTextBox = (RichTextBox)richTextBoxObject;

                    // Parse the DocumentRtf property into the
                    // actual RichTextBox.Document property.
                    string rtfText = GetDocumentRtf(richTextBox);
                    FlowDocument doc = new FlowDocument();
                    TextRange range = new TextRange(doc.ContentStart, doc.ContentEnd);
                    // A null value yields an empty document.
                    if (rtfText != null) {
                        range.Load(new MemoryStream(Encoding.UTF8.GetBytes(rtfText)), DataFormats.Rtf);
                    }
                    richTextBox.Document = doc;

                    // When the document changes update the source
                    // of the DocumentRtf property.
                    range.Changed += (sender, args) =>
                    {
                        // Edits are written back only while this document is still shown. A newer
                        // value replaces the document, and the old handler then does nothing.
                        if (richTextBox.Document == doc) {
                            MemoryStream buffer = new MemoryStream();
                            range.Save(buffer, DataFormats.Rtf);
                            // Writing back raises the changed callback again, which then leaves the
                            // edited document, its caret and its undo history in place.
                            writingBack = true;
                            try {
                                SetDocumentRtf(richTextBox, Encoding.UTF8.GetString(buffer.ToArray()));
                            }
                            finally {
                                writingBack = false;
                            }
                        }
                    };
                }
            });

        public static string GetDocumentRtf(DependencyObject obj)
        {
            return (string)obj.GetValue(DocumentRtfProperty);
        }

        public static void SetDocumentRtf(DependencyObject obj, string value)
        {
            obj.SetValue(DocumentRtfProperty, value);

        }

        #endregion
    }
}

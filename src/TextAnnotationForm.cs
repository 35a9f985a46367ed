namespace SignTool
{
    /// <summary>
    /// Text entry of a text comment: the sticky-note entry with its own title and message. OK with
    /// empty text is refused; TextAnnotation holds the text.
    /// </summary>
    public class TextAnnotationForm : CommentsForm
    {
        public TextAnnotationForm()
        {
            _title = ResourceSigner.Annotation_Title;
            _emptyMessage = ResourceSigner.Annotation_MSG_TextComment_Empty;
        }

        /// <summary>The comment text after OK; null when the dialog was cancelled.</summary>
        public string TextAnnotation
        {
            get { return PDFComments; }
            set { PDFComments = value; }
        }
    }
}

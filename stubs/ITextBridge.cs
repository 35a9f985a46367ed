// Stands in for the iTextSharp 5 names that iTextSharp.LGPLv2.Core spells otherwise (hands on to the package's members).
using System.Collections.Generic;

namespace iTextSharp.text.pdf
{
    /// <summary>iText 5's AcroFields.FieldPosition: one widget of a field.</summary>
    public class FieldPosition
    {
        public int page;
        public Rectangle position;
    }

    /// <summary>"Any button field" (push button, check box or radio button), compared with a GetFieldType result.</summary>
    public readonly struct ButtonFieldType
    {
        public static bool operator ==(int t, ButtonFieldType b) => t is AcroFields.FIELD_TYPE_PUSHBUTTON or AcroFields.FIELD_TYPE_CHECKBOX or AcroFields.FIELD_TYPE_RADIOBUTTON;
        public static bool operator !=(int t, ButtonFieldType b) => !(t == b);
        public override bool Equals(object o) => o is ButtonFieldType;
        public override int GetHashCode() => 0;
    }

    public static class ITextBridge
    {
        extension(PdfName)
        {
            public static PdfName ACTION => PdfName.Action;
            public static PdfName ANNOTS => PdfName.Annots;
            public static PdfName AP => PdfName.Ap;
            public static PdfName BBOX => PdfName.Bbox;
            public static PdfName CONTENTS => PdfName.Contents;
            public static PdfName CREATIONDATE => PdfName.Creationdate;
            public static PdfName DA => PdfName.Da;
            public static PdfName DS => PdfName.Ds;
            public static PdfName DV => PdfName.Dv;
            public static PdfName FF => PdfName.Ff;
            public static PdfName FIELDS => PdfName.Fields;
            public static PdfName FORMTYPE => PdfName.Formtype;
            public static PdfName FREETEXT => PdfName.Freetext;
            public static PdfName INK => PdfName.Ink;
            public static PdfName KIDS => PdfName.Kids;
            public static PdfName LOCK => PdfName.Lock;
            public static PdfName MATRIX => PdfName.Matrix;
            public static PdfName NM => PdfName.Nm;
            public static PdfName OPT => PdfName.Opt;
            public static PdfName PARENT => PdfName.Parent;
            public static PdfName PROCSET => PdfName.Procset;
            public static PdfName RC => PdfName.Rc;
            public static PdfName RECT => PdfName.Rect;
            public static PdfName RESOURCES => PdfName.Resources;
            public static PdfName ROTATE => PdfName.Rotate;
            public static PdfName STAMP => PdfName.Stamp;
            public static PdfName SUBJECT => PdfName.Subject;
            public static PdfName SUBTYPE => PdfName.Subtype;
            public static PdfName TU => PdfName.Tu;
        }

        extension(PdfAnnotation a)
        {
            public static PdfName APPEARANCE_NORMAL => PdfAnnotation.AppearanceNormal;
            public static PdfName HIGHLIGHT_INVERT => PdfAnnotation.HighlightInvert;
            public int MKRotation { set => a.MkRotation = value; }
        }

        extension(PdfContentByte cb)
        {
            public void ConcatCTM(float a, float b, float c, float d, float e, float f) => cb.ConcatCtm(a, b, c, d, e, f);
        }

        extension(AcroFields af)
        {
            public static ButtonFieldType FIELD_TYPE_BUTTON => default;

            /// <summary>iText 5's GetFieldPositions: one entry per widget; null for an unknown field.</summary>
            public IList<FieldPosition> GetFieldPositions5(string name)
            {
                float[] p = af.GetFieldPositions(name);
                if (p == null)
                    return null;
                List<FieldPosition> list = new List<FieldPosition>();
                for (int i = 0; i + 4 < p.Length; i += 5)
                    list.Add(new FieldPosition { page = (int)p[i], position = new Rectangle(p[i + 1], p[i + 2], p[i + 3], p[i + 4]) });
                return list;
            }
        }
    }
}

/*
 * Static helpers that draw single lines of black text through a WPF DrawingContext, optionally
 * inside a bordered box, and measure text widths. Each draw reports the y where the next line
 * should begin, which DrawPage chains to stack lines vertically.
 */
using System.Windows;
using System.Windows.Media;

namespace Utils.Printers
{
    public class PrinterUtil
    {
        /// <param name="nextLineY">下一行应该开始的高度</param>
        /// <returns>该行文本之后应该开始的x</returns>
        public static Point DrawText(Point startPoint, DrawingContext dc, string text, double fontSize, double textLeftMargin, double lineDistance, Typeface typeFace, out double nextLineY)
        {
            // A null text is drawn as empty text.
            FormattedText formattedText = GetFormattedText(text ?? string.Empty, typeFace, fontSize);
            double textHeight;
            if (string.IsNullOrEmpty(text))
                textHeight = GetFormattedText("龙", typeFace, fontSize).Height;//如果字符串为空，则用一个汉字来计算高
            else textHeight = formattedText.Height;
            // The text sits half a lineDistance below the line top, so the line occupies
            // lineDistance plus the text height, split evenly above and below.
            dc.DrawText(formattedText, new Point(startPoint.X + textLeftMargin, startPoint.Y + lineDistance / 2));
            nextLineY = startPoint.Y + lineDistance + textHeight;
            // Returns the point just after the drawn text at the same line top, for continuing on
            // that line.
            return new Point(startPoint.X + formattedText.Width + textLeftMargin, startPoint.Y);
        }
        public static Point DrawText(Point startPoint, DrawingContext dc, string text, double fontSize, double lineDistance, Typeface typeFace, out double nextLineY)
        {
            return DrawText(startPoint, dc, text, fontSize, 0, lineDistance, typeFace, out nextLineY);
        }
        public static Point DrawText(Point startPoint, DrawingContext dc, string text, double fontSize, double lineDistance, Typeface typeFace)
        {
            double nextLineY;
            return DrawText(startPoint, dc, text, fontSize, 0, lineDistance, typeFace, out nextLineY);
        }
        public static Point DrawTextWithRectangle(Point startPoint, DrawingContext dc, string text, double fontSize, Typeface typeFace, double rectangleWidth, double rectangleThickness, double textLeftMargin, double lineDistance, out double nextLineY)
        {
            Point nextDotPoint = DrawText(startPoint, dc, text, fontSize, textLeftMargin, lineDistance, typeFace, out nextLineY);
            // The box starts at the unpadded start point, and its height spans the full line, text
            // height plus lineDistance; its width is rectangleWidth regardless of the text's
            // width.
            dc.DrawRectangle(null, new Pen(Brushes.Black, rectangleThickness), new Rect(startPoint.X, startPoint.Y, rectangleWidth, nextLineY - startPoint.Y));
            // Returns the box's right edge at the same top, which is where the next cell starts.
            return new Point(startPoint.X + rectangleWidth, startPoint.Y);
        }
        public static Point DrawTextWithRectangle(Point startPoint, DrawingContext dc, string text, double fontSize, Typeface typeFace, double rectangleWidth, double rectangleThickness, double textLeftMargin, double lineDistance)
        {
            double nextLineY;
            return DrawTextWithRectangle(startPoint, dc, text, fontSize, typeFace, rectangleWidth, rectangleThickness, textLeftMargin, lineDistance, out nextLineY);
        }
        public static FormattedText GetFormattedText(string text, Typeface typeFace, double fontSize)
        {
            // Uses the current culture and left-to-right flow; all text is black.
            return new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeFace, fontSize, Brushes.Black);
        }
        /// <summary>
        /// Measures charCount copies of one wide CJK character, giving a column width sized in
        /// characters; a count of zero or less gives the width of empty text.
        /// </summary>
        public static double GetWidth(int charCount, double fontSize, Typeface typeFace)
        {
            string oneChar = string.Empty;
            for (int i = 0; i < charCount; i++)
                oneChar = oneChar + "字";
            FormattedText ft = GetFormattedText(oneChar, typeFace, fontSize);
            return ft.Width;
        }
    }
}

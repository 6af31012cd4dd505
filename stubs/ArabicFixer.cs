// Small working replacement for the ArabicSupport library, which no package registry serves.
// Unity's Text neither joins Arabic letters nor lays them out right to left, so Fix gives each
// letter its presentation form (Unicode Arabic Presentation Forms-B) and returns each line in
// display order for a left-to-right Text.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // The letters in Unicode order; their presentation forms follow one another from U+FE80
        // in the order isolated, final, initial, medial.
        const string Letters = "ءآأؤإئابةتثجحخدذرزسشصضطظعغفقكلمنهوىي";
        // Letters that join only to the letter before them.
        const string RightJoining = "آأؤإاةدذرزوى";
        const string Alefs = "آأإا";
        const char Lam = 'ل', Hamza = 'ء', Tatweel = 'ـ';
        static readonly Dictionary<char, int> isolatedForm = new Dictionary<char, int>();

        static ArabicFixer()
        {
            int code = 0xFE80;
            foreach (char c in Letters)
            {
                isolatedForm[c] = code;
                code += c == Hamza ? 1 : RightJoining.IndexOf(c) >= 0 ? 2 : 4;
            }
        }

        static bool IsHaraka(char c) => (c >= '\u064B' && c <= '\u0652') || c == '\u0670';
        static bool JoinsNext(char c) => c == Tatweel || (isolatedForm.ContainsKey(c) && c != Hamza && RightJoining.IndexOf(c) < 0);
        static bool JoinsPrevious(char c) => c == Tatweel || (isolatedForm.ContainsKey(c) && c != Hamza);
        static bool KeepsOrder(char c) => char.IsDigit(c) || (c < '\u0590' && char.IsLetter(c));

        /// <summary>The index of the nearest letter before (step -1) or after (step 1) i, harakat skipped.</summary>
        static int Neighbour(string line, int i, int step)
        {
            for (i += step; i >= 0 && i < line.Length; i += step)
                if (!IsHaraka(line[i])) return i;
            return -1;
        }

        public static string Fix(string text, bool tashkeel, bool hinduNumbers)
        {
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
                lines[i] = DisplayOrder(Shape(lines[i], tashkeel, hinduNumbers));
            return string.Join("\n", lines);
        }

        static string Shape(string line, bool tashkeel, bool hinduNumbers)
        {
            var shaped = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                int before = Neighbour(line, i, -1), after = Neighbour(line, i, 1);
                bool joinsBefore = JoinsPrevious(c) && before >= 0 && JoinsNext(line[before]);
                if (IsHaraka(c))
                {
                    if (tashkeel) shaped.Append(c);
                }
                else if (hinduNumbers && c >= '0' && c <= '9')
                    shaped.Append((char)('٠' + c - '0'));
                else if (c == Lam && after >= 0 && Alefs.IndexOf(line[after]) >= 0)
                {
                    // Lam and alef become one ligature, isolated or final; the harakat between follow it.
                    shaped.Append((char)(0xFEF5 + 2 * Alefs.IndexOf(line[after]) + (joinsBefore ? 1 : 0)));
                    for (i++; i < after; i++)
                        if (tashkeel) shaped.Append(line[i]);
                }
                else if (c != Tatweel && isolatedForm.TryGetValue(c, out int form))
                {
                    bool joinsAfter = JoinsNext(c) && after >= 0 && JoinsPrevious(line[after]);
                    shaped.Append((char)(form + (joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0))));
                }
                else shaped.Append(c);
            }
            return shaped.ToString();
        }

        /// <summary>
        /// The line reversed, with runs of Latin letters and digits kept in their own order and
        /// harakat kept after their letter.
        /// </summary>
        static string DisplayOrder(string line)
        {
            var display = new StringBuilder();
            for (int end = line.Length - 1; end >= 0; end--)
            {
                int start = end;
                if (KeepsOrder(line[end]))
                    while (start > 0 && KeepsOrder(line[start - 1])) start--;
                else
                    while (start > 0 && IsHaraka(line[start])) start--;
                display.Append(line, start, end - start + 1);
                end = start;
            }
            return display.ToString();
        }
    }
}

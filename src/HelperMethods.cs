/*
 * Picks random named colors for new plots from the KnownColor members that are not system colors
 * and come after Transparent in the enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace MeldaRio
{
    public static class HelperMethods
    {
        private static List<KnownColor> colorList;
        private static Random helpRandom;
        static HelperMethods()
        {
            helpRandom = new Random(DateTime.Now.Millisecond);
            colorList = new List<KnownColor>();
            colorList.AddRange((KnownColor[])Enum.GetValues(typeof(KnownColor)));
            colorList = (from x in colorList
                         where !Color.FromKnownColor(x).IsSystemColor && x > KnownColor.Transparent
                         select x).ToList();
        }
        public static Color makeRandomColor()
        {
            // The upper bound of Next is exclusive, so every index from 0 to Count - 1 can be
            // chosen.
            return Color.FromKnownColor(colorList[helpRandom.Next(0, colorList.Count)]);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace ZALVETIA.Rescue.Lib.ImageProcess
{
    public class ColorRange
    {
        public ColorRange()
            : this("", 0, 0, 0, 0, 0, 0)
        {
        }

        public ColorRange(string name, int min1, int min2, int min3, int max1, int max2, int max3)
        {
            Name = name;
            Min1 = min1;
            Min2 = min2;
            Min3 = min3;
            Max1 = max1;
            Max2 = max2;
            Max3 = max3;
        }

        public string Name { get; set; }

        public int Min1 { get; set; }

        public int Min2 { get; set; }

        public int Min3 { get; set; }

        public int Max1 { get; set; }

        public int Max2 { get; set; }

        public int Max3 { get; set; }

        public int AMin { get; set; }

        public int AMax { get; set; }

        public ColorRange Clone()
        {
            return (ColorRange)MemberwiseClone();
        }

        public override string ToString()
        {
            return Name ?? "";
        }
    }

    public class ColorRangeSet
    {
        public ColorRangeSet()
        {
            bRGBColorSpace = true;
            Colors = new List<ColorRange>();
        }

        public bool bRGBColorSpace { get; set; }

        public List<ColorRange> Colors { get; set; }
    }

    public class ImageProcessor
    {
        private const int ChannelValues = 256;
        private const int MaxRanges = 64;

        private readonly string file;
        private LookupTable table = LookupTable.Empty;

        public ImageProcessor(string file)
        {
            this.file = file;
            colors = new List<ColorRange>();
            bRGBColorSpace = true;
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                ColorRangeSet saved = CLR.Archive.Load_XMLObj(file, typeof(ColorRangeSet)) as ColorRangeSet;
                if (saved != null)
                {
                    bRGBColorSpace = saved.bRGBColorSpace;
                    if (saved.Colors != null)
                    {
                        colors.AddRange(saved.Colors);
                    }
                }
            }
            InitLookupTable();
        }

        public List<ColorRange> colors { get; private set; }

        public bool bRGBColorSpace { get; set; }

        public bool bColorCodedImage { get; set; }

        public void InitLookupTable()
        {
            int count = Math.Min(colors.Count, MaxRanges);
            ulong[] mask1 = new ulong[ChannelValues];
            ulong[] mask2 = new ulong[ChannelValues];
            ulong[] mask3 = new ulong[ChannelValues];
            Color[] mean = new Color[count];
            for (int i = 0; i < count; i++)
            {
                ColorRange c = colors[i];
                ulong bit = 1UL << i;
                Mark(mask1, c.Min1, c.Max1, bit);
                Mark(mask2, c.Min2, c.Max2, bit);
                Mark(mask3, c.Min3, c.Max3, bit);
                mean[i] = MeanColor(c, bRGBColorSpace);
            }
            table = new LookupTable(bRGBColorSpace, mask1, mask2, mask3, mean);
        }

        public void SaveColorRanges()
        {
            if (string.IsNullOrEmpty(file))
            {
                return;
            }
            ColorRangeSet set = new ColorRangeSet();
            set.bRGBColorSpace = bRGBColorSpace;
            set.Colors = new List<ColorRange>(colors);
            CLR.Archive.Save_XMLObj(set, typeof(ColorRangeSet), file);
        }

        public void RGB2HSI(int r, int g, int b, ref int h, ref int s, ref int l)
        {
            double rf = r / 255.0;
            double gf = g / 255.0;
            double bf = b / 255.0;
            double max = Math.Max(rf, Math.Max(gf, bf));
            double min = Math.Min(rf, Math.Min(gf, bf));
            double lightness = (max + min) / 2.0;
            double hue = 0.0;
            double saturation = 0.0;
            double delta = max - min;
            if (delta > 0.0)
            {
                saturation = lightness > 0.5 ? delta / (2.0 - max - min) : delta / (max + min);
                if (max == rf)
                {
                    hue = (gf - bf) / delta + (gf < bf ? 6.0 : 0.0);
                }
                else if (max == gf)
                {
                    hue = (bf - rf) / delta + 2.0;
                }
                else
                {
                    hue = (rf - gf) / delta + 4.0;
                }
                hue *= 60.0;
            }
            h = (int)Math.Round(hue / 2.0) % 180;
            s = (int)Math.Round(saturation * 100.0);
            l = (int)Math.Round(lightness * 100.0);
        }

        public Bitmap ColorCode(Bitmap src)
        {
            LookupTable t = table;
            Rectangle rect = new Rectangle(0, 0, src.Width, src.Height);
            Bitmap result = new Bitmap(src.Width, src.Height, PixelFormat.Format32bppArgb);
            BitmapData srcData = src.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData dstData = result.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            try
            {
                int[] row = new int[src.Width];
                for (int y = 0; y < src.Height; y++)
                {
                    Marshal.Copy(srcData.Scan0 + y * srcData.Stride, row, 0, row.Length);
                    for (int x = 0; x < row.Length; x++)
                    {
                        Color pixel = Color.FromArgb(row[x]);
                        int index = Classify(t, pixel.R, pixel.G, pixel.B);
                        if (index >= 0)
                        {
                            row[x] = t.Mean[index].ToArgb();
                        }
                    }
                    Marshal.Copy(row, 0, dstData.Scan0 + y * dstData.Stride, row.Length);
                }
            }
            finally
            {
                src.UnlockBits(srcData);
                result.UnlockBits(dstData);
            }
            return result;
        }

        private int Classify(LookupTable t, int r, int g, int b)
        {
            int v1 = r;
            int v2 = g;
            int v3 = b;
            if (!t.bRGB)
            {
                RGB2HSI(r, g, b, ref v1, ref v2, ref v3);
            }
            ulong match = t.Mask1[v1] & t.Mask2[v2] & t.Mask3[v3];
            if (match == 0)
            {
                return -1;
            }
            int index = 0;
            while ((match & 1UL) == 0)
            {
                match >>= 1;
                index++;
            }
            return index;
        }

        private static void Mark(ulong[] mask, int min, int max, ulong bit)
        {
            int from = Math.Max(0, min);
            int to = Math.Min(ChannelValues - 1, max);
            for (int v = from; v <= to; v++)
            {
                mask[v] |= bit;
            }
        }

        private static Color MeanColor(ColorRange c, bool bRGB)
        {
            int v1 = (c.Min1 + c.Max1) / 2;
            int v2 = (c.Min2 + c.Max2) / 2;
            int v3 = (c.Min3 + c.Max3) / 2;
            if (bRGB)
            {
                return Color.FromArgb(Clamp(v1), Clamp(v2), Clamp(v3));
            }
            return HslToColor(v1 * 2.0, v2 / 100.0, v3 / 100.0);
        }

        private static Color HslToColor(double hueDegrees, double saturation, double lightness)
        {
            saturation = Math.Max(0.0, Math.Min(1.0, saturation));
            lightness = Math.Max(0.0, Math.Min(1.0, lightness));
            double chroma = (1.0 - Math.Abs(2.0 * lightness - 1.0)) * saturation;
            double r;
            double g;
            double b;
            HueToRgb(hueDegrees, chroma, out r, out g, out b);
            double m = lightness - chroma / 2.0;
            return Color.FromArgb(
                Clamp((int)Math.Round((r + m) * 255.0)),
                Clamp((int)Math.Round((g + m) * 255.0)),
                Clamp((int)Math.Round((b + m) * 255.0)));
        }

        internal static void HueToRgb(double hueDegrees, double chroma, out double r, out double g, out double b)
        {
            double sector = (hueDegrees % 360.0) / 60.0;
            double second = chroma * (1.0 - Math.Abs(sector % 2.0 - 1.0));
            r = 0.0;
            g = 0.0;
            b = 0.0;
            if (sector < 1.0)
            {
                r = chroma;
                g = second;
            }
            else if (sector < 2.0)
            {
                r = second;
                g = chroma;
            }
            else if (sector < 3.0)
            {
                g = chroma;
                b = second;
            }
            else if (sector < 4.0)
            {
                g = second;
                b = chroma;
            }
            else if (sector < 5.0)
            {
                r = second;
                b = chroma;
            }
            else
            {
                r = chroma;
                b = second;
            }
        }

        private static int Clamp(int v)
        {
            return v < 0 ? 0 : (v > 255 ? 255 : v);
        }

        private sealed class LookupTable
        {
            public static readonly LookupTable Empty = new LookupTable(true, new ulong[ChannelValues], new ulong[ChannelValues], new ulong[ChannelValues], new Color[0]);

            public LookupTable(bool bRGB, ulong[] mask1, ulong[] mask2, ulong[] mask3, Color[] mean)
            {
                this.bRGB = bRGB;
                Mask1 = mask1;
                Mask2 = mask2;
                Mask3 = mask3;
                Mean = mean;
            }

            public readonly bool bRGB;
            public readonly ulong[] Mask1;
            public readonly ulong[] Mask2;
            public readonly ulong[] Mask3;
            public readonly Color[] Mean;
        }
    }
}

/*
 * Answers position queries about a playing field centred on the origin. LoadField2016 copies size,
 * gem limit and teleport points from a virtual world. InitFieldMapInfo turns zone images into
 * grids where each pixel becomes Blank, Painted or PaintedRed. Each point query scales field
 * coordinates to a grid cell through CellAt, so Dimension must be set before queries mean
 * anything. FindNearestPoint_ForPlacing searches outward from a target for the closest spot that
 * passes IsPlaceable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using CS.Math3D;

namespace ZALVETIA.Rescue.Lib
{
    public class FieldDesignInfo
    {
        public string BackGroundPic { get; set; }
        public int MaxLoadGem { get; internal set; }
        public Vector3 Dimension { get; internal set; }
        /// <summary>
        /// Never empty after LoadField2016, because ToTeleportArray turns a null or empty list into
        /// one zero vector.
        /// </summary>
        public Vector4[] TeleportBlue { get; internal set; }
        public Vector4[] TeleportRed { get; internal set; }
    }

    public class FieldDesigner
    {
        /// <summary>
        /// Shrinks each half-extent of the field when a point must stay clear of the frame edge.
        /// </summary>
        private const float FrameWidth = 0.03f;
        /// <summary>
        /// Spacing of the candidate grid searched by FindNearestPoint_ForPlacing.
        /// </summary>
        private const float PlacingStep = 0.02f;
        /// <summary>
        /// Minimum distance kept from every other placed point.
        /// </summary>
        private const float PlacingClearance = 0.15f;

        /// <summary>
        /// Cell codes written by ZoneGrid.Classify and read back through CellAt.
        /// </summary>
        private const byte Blank = 0;
        private const byte Painted = 1;
        private const byte PaintedRed = 2;

        /// <summary>
        /// Each grid is null when its image path was empty or missing, and a null grid reads as
        /// Blank everywhere.
        /// </summary>
        private ZoneGrid objectBox;
        private ZoneGrid objectBoxR;
        private ZoneGrid trap;
        private ZoneGrid specialZone;
        private ZoneGrid swampLand;
        private ZoneGrid obstacle;
        /// <summary>
        /// Blind-area queries return false whenever this flag is off, whatever specialZone holds.
        /// </summary>
        private bool bBlindArea;

        public FieldDesigner()
        {
            field_info = new FieldDesignInfo();
        }

        public FieldDesignInfo field_info { get; private set; }

        public Vector3 Position { get; set; }

        public int ID { get; set; }

        public Map.VirtualWorld World { get; private set; }

        /// <summary>
        /// A null world is replaced by a new one and written back through ref. Dimension stores
        /// width in X and depth in Y, so field z coordinates are checked against Dimension.Y.
        /// </summary>
        public void LoadField2016(ref Map.VirtualWorld world, bool bBlindArea)
        {
            if (world == null)
            {
                world = new Map.VirtualWorld();
            }
            World = world;
            this.bBlindArea = bBlindArea;
            field_info.Dimension = new Vector3(world.Width, world.Depth, 0);
            field_info.MaxLoadGem = world.MaxLoadGem;
            field_info.TeleportBlue = ToTeleportArray(world.TeleportBlue);
            field_info.TeleportRed = ToTeleportArray(world.TeleportRed);
        }

        /// <summary>
        /// Loads each path on its own, so one missing image leaves only that grid null.
        /// </summary>
        public void InitFieldMapInfo(string objBox, string trap, string specialZone, string swampLand, string obstacle, string objBoxR)
        {
            objectBox = ZoneGrid.Load(objBox);
            this.trap = ZoneGrid.Load(trap);
            this.specialZone = ZoneGrid.Load(specialZone);
            this.swampLand = ZoneGrid.Load(swampLand);
            this.obstacle = ZoneGrid.Load(obstacle);
            objectBoxR = ZoneGrid.Load(objBoxR);
        }

        public Map.FieldObjectType IsInObjectBox(float x, float z)
        {
            // objectBox takes precedence, and objectBoxR is read only where objectBox gives None.
            Map.FieldObjectType type = ObjectBoxType(objectBox, x, z);
            if (type == Map.FieldObjectType.None)
            {
                type = ObjectBoxType(objectBoxR, x, z);
            }
            return type;
        }

        public bool IsInTrap(float x, float z)
        {
            return CellAt(trap, x, z) != Blank;
        }

        public bool IsInSwampLand(float x, float z)
        {
            return CellAt(swampLand, x, z) != Blank;
        }

        public bool IsInBlindArea(float x, float z)
        {
            return bBlindArea && CellAt(specialZone, x, z) != Blank;
        }

        public bool IsOutField_NoFrame(float x, float z)
        {
            Vector3 dim = field_info.Dimension;
            // With a width of 2.4, any |x| above 1.2 is out.
            return Math.Abs(x) > dim.X / 2 || Math.Abs(z) > dim.Y / 2;
        }

        public bool IsOutField_WithFrame(float x, float z)
        {
            Vector3 dim = field_info.Dimension;
            // With a width of 2.4, the limit on |x| becomes 1.17.
            return Math.Abs(x) > dim.X / 2 - FrameWidth || Math.Abs(z) > dim.Y / 2 - FrameWidth;
        }

        /// <summary>
        /// Checks square rings of offsets, where ring r holds the cells with max(|i|,|j|) = r. No
        /// point in ring r is nearer than r*PlacingStep, so the search stops once that passes the
        /// best distance. For example, if only the diagonal (1,1) is free, the best distance is
        /// about 0.0283. Ring 2 starts at 0.04, so the loop ends there. If nothing is placeable,
        /// target comes back unchanged. The result always keeps target.Y.
        /// </summary>
        public Vector3 FindNearestPoint_ForPlacing(Vector3 target, List<Vector3> others)
        {
            Vector3 dim = field_info.Dimension;
            // Enough rings to span the larger side: a side of 2.4 gives 120 rings.
            int maxRing = (int)Math.Ceiling(Math.Max(dim.X, dim.Y) / PlacingStep);
            bool found = false;
            float bestDist = float.MaxValue;
            float bestX = target.X;
            float bestZ = target.Z;
            for (int ring = 0; ring <= maxRing; ring++)
            {
                if (found && ring * PlacingStep > bestDist)
                {
                    break;
                }
                for (int i = -ring; i <= ring; i++)
                {
                    for (int j = -ring; j <= ring; j++)
                    {
                        // Inner cells belong to earlier rings and are skipped.
                        if (Math.Abs(i) != ring && Math.Abs(j) != ring)
                        {
                            continue;
                        }
                        float x = target.X + i * PlacingStep;
                        float z = target.Z + j * PlacingStep;
                        float dist = (float)Math.Sqrt((x - target.X) * (x - target.X) + (z - target.Z) * (z - target.Z));
                        // Because the test is strict, the first candidate found at a given
                        // distance wins, scanning i and then j upward.
                        if (dist >= bestDist || !IsPlaceable(x, z, others))
                        {
                            continue;
                        }
                        found = true;
                        bestDist = dist;
                        bestX = x;
                        bestZ = z;
                    }
                }
            }
            if (!found)
            {
                return target;
            }
            return new Vector3(bestX, target.Y, bestZ);
        }

        public List<Map.FieldObject> GetGems()
        {
            List<Map.FieldObject> gems = new List<Map.FieldObject>();
            // Returns a new empty list rather than null when there is no world or no object list.
            if (World == null || World.FieldObjects == null)
            {
                return gems;
            }
            foreach (Map.FieldObject obj in World.FieldObjects)
            {
                if (obj.ObjType == Map.FieldObjectType.Gem)
                {
                    gems.Add(obj);
                }
            }
            return gems;
        }

        private bool IsPlaceable(float x, float z, List<Vector3> others)
        {
            // Swamp and blind areas do not block placement. Only the frame, obstacles and traps
            // do.
            if (IsOutField_WithFrame(x, z) || CellAt(obstacle, x, z) != Blank || IsInTrap(x, z))
            {
                return false;
            }
            if (others != null)
            {
                foreach (Vector3 p in others)
                {
                    float dx = x - p.X;
                    float dz = z - p.Z;
                    // Compares squared distances, so no square root is needed.
                    if (dx * dx + dz * dz < PlacingClearance * PlacingClearance)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private Map.FieldObjectType ObjectBoxType(ZoneGrid grid, float x, float z)
        {
            byte cell = CellAt(grid, x, z);
            // Red pixels mark UnLoadBox, and any other painted pixel marks UnLoadZone.
            if (cell == PaintedRed)
            {
                return Map.FieldObjectType.UnLoadBox;
            }
            if (cell == Painted)
            {
                return Map.FieldObjectType.UnLoadZone;
            }
            return Map.FieldObjectType.None;
        }

        private byte CellAt(ZoneGrid grid, float x, float z)
        {
            if (grid == null)
            {
                return Blank;
            }
            Vector3 dim = field_info.Dimension;
            // The axes are inverted: x = +width/2 maps to column 0 and x = -width/2 maps to Width.
            // With a width of 2.4 and a 240-pixel grid, x = 0.6 gives (0.5 - 0.25) * 240 = 60.
            float px = (0.5f - x / dim.X) * grid.Width;
            float py = (0.5f - z / dim.Y) * grid.Height;
            // The negated form also treats NaN as out of range. A point exactly at -width/2 gives
            // px = Width, which falls outside and reads as Blank.
            if (!(px >= 0 && px < grid.Width && py >= 0 && py < grid.Height))
            {
                return Blank;
            }
            return grid.Cells[(int)py * grid.Width + (int)px];
        }

        private static Vector4[] ToTeleportArray(List<Vector4> points)
        {
            if (points == null || points.Count == 0)
            {
                return new Vector4[] { new Vector4(0, 0, 0, 0) };
            }
            return points.ToArray();
        }

        /// <summary>
        /// Row-major grid with one classification byte per source pixel.
        /// </summary>
        private sealed class ZoneGrid
        {
            private const int NearWhite = 240;

            public int Width;
            public int Height;
            public byte[] Cells;

            public static ZoneGrid Load(string file)
            {
                if (string.IsNullOrEmpty(file) || !File.Exists(file))
                {
                    return null;
                }
                using (FileStream stream = File.OpenRead(file))
                using (Bitmap source = new Bitmap(stream))
                using (Bitmap argb = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb))
                {
                    // Redraws the image into 32bpp ARGB so any source format is read with the same
                    // 4-byte layout. SourceCopy keeps alpha instead of blending it.
                    // Nearest-neighbour sampling with half-pixel offset keeps edges from producing
                    // blended colours.
                    using (Graphics g = Graphics.FromImage(argb))
                    {
                        g.CompositingMode = CompositingMode.SourceCopy;
                        g.InterpolationMode = InterpolationMode.NearestNeighbor;
                        g.PixelOffsetMode = PixelOffsetMode.Half;
                        g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
                    }
                    return FromArgb(argb);
                }
            }

            private static ZoneGrid FromArgb(Bitmap bmp)
            {
                ZoneGrid grid = new ZoneGrid();
                grid.Width = bmp.Width;
                grid.Height = bmp.Height;
                grid.Cells = new byte[grid.Width * grid.Height];
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, grid.Width, grid.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    byte[] row = new byte[grid.Width * 4];
                    for (int y = 0; y < grid.Height; y++)
                    {
                        // Each row starts at Scan0 plus y * Stride, because Stride can differ from
                        // Width*4.
                        Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, row.Length);
                        for (int x = 0; x < grid.Width; x++)
                        {
                            // Format32bppArgb pixels lie in memory as blue, green, red, alpha.
                            int b = row[x * 4];
                            int gr = row[x * 4 + 1];
                            int r = row[x * 4 + 2];
                            int a = row[x * 4 + 3];
                            grid.Cells[y * grid.Width + x] = Classify(r, gr, b, a);
                        }
                    }
                }
                finally
                {
                    bmp.UnlockBits(data);
                }
                return grid;
            }

            private static byte Classify(int r, int g, int b, int a)
            {
                // Fully transparent pixels, and those with all channels at 240 or above, are
                // Blank. For example, (250,245,241) is Blank, (200,50,50) is PaintedRed, and
                // (200,120,50) is Painted.
                if (a == 0 || (r >= NearWhite && g >= NearWhite && b >= NearWhite))
                {
                    return Blank;
                }
                if (r > 128 && g < 100 && b < 100)
                {
                    return PaintedRed;
                }
                return Painted;
            }
        }
    }
}

using System;
using System.IO;

// Grid file layout, the same for every extension (.zgf, .ggf, .bin, .grd; the extension only picks
// the interpolation Model). Little-endian binary:
//   offset  0  double  GLAMN  first row: latitude in degrees, or plane x (north) in metres
//   offset  8  double  GLAMX  last row
//   offset 16  double  GLOMN  first column: longitude in degrees (0..360), or plane y (east) in metres
//   offset 24  double  GLOMX  last column
//   offset 32  double  DLA    row step
//   offset 40  double  DLO    column step
//   offset 48  int     NLA    number of rows
//   offset 52  int     NLO    number of columns
//   offset 56  float   node values, row by row from GLAMN, each row from GLOMN. A height grid
//                      (metres, h = H - N) or a B or L grid (1/10000 arc-second) has one value per
//                      node; a plane grid has two, the north shift then the east shift (metres).
// Value x (1-based) of node (row, col) with r values per node starts at byte
// 56 + 4 * ((row * NLO + col) * r + x - 1).

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Header of a grid file (layout above). Model: 1 ZGF bilinear, 2 GGF 3x3 quadratic, 3 BIN
    /// bicubic spline with 999 as no data, 4 GRD through Interpolation_1D and Interpolation_2D.
    /// </summary>
    public struct ZHDBINHead
    {
        public int Model;
        public string FilePath;
        public double GLAMN;
        public double GLAMX;
        public double GLOMN;
        public double GLOMX;
        public double DLA;
        public double DLO;
        public int NLA;
        public int NLO;
        // The whole file, loaded by ReadHGridFileHead for Model 4; Grid reads it from memory.
        public byte[] buffer;

        private const int HeadSize = 56;

        /// <summary>
        /// Reads value x (1 north, 2 east) of node (row, col); r is the number of values per node,
        /// 1 for a height grid and 2 for a plane grid.
        /// </summary>
        public float GetValueAt(BinaryReader reader, int row, int col, int r, int x)
        {
            reader.BaseStream.Seek(HeadSize + 4L * (((long)row * NLO + col) * r + x - 1), SeekOrigin.Begin);
            return reader.ReadSingle();
        }

        /// <summary>
        /// Fills the header fields from the start of the stream. Model, FilePath and buffer are
        /// left as they are.
        /// </summary>
        internal static void ReadHead(BinaryReader reader, ref ZHDBINHead head)
        {
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            head.GLAMN = reader.ReadDouble();
            head.GLAMX = reader.ReadDouble();
            head.GLOMN = reader.ReadDouble();
            head.GLOMX = reader.ReadDouble();
            head.DLA = reader.ReadDouble();
            head.DLO = reader.ReadDouble();
            head.NLA = reader.ReadInt32();
            head.NLO = reader.ReadInt32();
        }

        /// <summary>
        /// Reads the header of a plane grid and sets Model. Returns false if the file does not
        /// exist. FilePath is set by the callers.
        /// </summary>
        public static bool ReadXYGridFileHead(string path, int model, ref ZHDBINHead head)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            using (BinaryReader reader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read)))
            {
                ReadHead(reader, ref head);
            }
            head.Model = model;
            return true;
        }

        /// <summary>
        /// Same as ReadXYGridFileHead for a height, B or L grid; for Model 4 the whole file is
        /// also kept in buffer.
        /// </summary>
        public static bool ReadHGridFileHead(string path, int model, ref ZHDBINHead head)
        {
            if (!ReadXYGridFileHead(path, model, ref head))
            {
                return false;
            }
            head.buffer = model == 4 ? File.ReadAllBytes(path) : null;
            return true;
        }

        /// <summary>
        /// A copy of the struct; the buffer array is shared, it is never written after loading.
        /// </summary>
        public ZHDBINHead Clone()
        {
            return this;
        }

        /// <summary>
        /// Compares Model, FilePath and the header values, not the buffer.
        /// </summary>
        public static bool operator ==(ZHDBINHead head1, ZHDBINHead head2)
        {
            return head1.Model == head2.Model && head1.FilePath == head2.FilePath &&
                head1.GLAMN == head2.GLAMN && head1.GLAMX == head2.GLAMX &&
                head1.GLOMN == head2.GLOMN && head1.GLOMX == head2.GLOMX &&
                head1.DLA == head2.DLA && head1.DLO == head2.DLO &&
                head1.NLA == head2.NLA && head1.NLO == head2.NLO;
        }

        public static bool operator !=(ZHDBINHead head1, ZHDBINHead head2)
        {
            return !(head1 == head2);
        }
    }
}

/*
 * Reads a DXF text file in two ways: one method builds shapes from the entity section, the other
 * gathers each layer's name and colour index. Both open the file with the system default encoding,
 * scan it one line at a time, show any exception in a message box and close the reader in a
 * finally block. For entities, the method picks the shape class from the entity name and then
 * passes the same reader to that shape, which consumes the shape's own lines before the scan
 * resumes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace OdataP
{
    public class CReadDxfList
    {
      static   public Font m_font;

        /// <summary>
        /// Appends to shapeInput one shape per TEXT, LINE or LWPOLYLINE entity found after the
        /// first ENTITIES line, in file order; the list is not cleared first.
        /// </summary>
        public void ReadPointTextLineFromDxf(string path, List<EvroriaShape> shapeInput)
        {
            StreamReader s = new StreamReader(path, System.Text.Encoding.Default);
            string sLine = "";
            try
            {
                sLine = s.ReadLine();
                while (sLine != null)
                {
                    // If no ENTITIES line exists, sLine ends as null and both loops stop without
                    // adding anything.
                    while (sLine != null && sLine != "ENTITIES")
                        sLine = s.ReadLine();
                    sLine = s.ReadLine();

                    while (sLine != null)
                    {
                        EvroriaShape newShape;
                        // Only exact matches are recognised, so a name with surrounding spaces
                        // falls to default and is skipped.
                        switch (sLine)
                        {
                            case "TEXT":
                                newShape = new EvroriaGrapText();
                                break;
                            case "LINE":
                                newShape = new EvroriaGrapLine();
                                (newShape as EvroriaGrapLine).m_IsLine = true;
                                break;
                            case "LWPOLYLINE":
                                newShape = new EvroriaGrapLine();
                                break;
                            default:
                                newShape = null;
                                break;
                        }
                        if (newShape != null)
                        {
                            // The shape advances the shared reader itself, so the next ReadLine
                            // continues just past that shape's data.
                            newShape.ReadDxfFile(s);
                            shapeInput.Add(newShape);
                        }
                        sLine = s.ReadLine();
                        if (sLine == null)
                            break;
                        // At most one blank line is skipped here before the name is tested again.
                        if (sLine.Trim() == "")
                            sLine = s.ReadLine();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            finally
            {
                s.Close();
            }

        }
        /// <summary>
        /// Pairs a layer name with the colour index read for it.
        /// </summary>
        public struct LayerAndColorDxfIndex
        {
            public string nameOfLayer;
            public int colorIndex;
            public LayerAndColorDxfIndex(string name, int color)
            {
                nameOfLayer = name;
                colorIndex = color;
            }
        }
        /// <summary>
        /// Appends one entry per AcDbLayerTableRecord line; the name is the line after the next "2"
        /// code and the colour is the line after the next "62" code.
        /// </summary>
        public void ReadColorOfLayerFromDxf(string path, List<LayerAndColorDxfIndex> list)
        {
            StreamReader s = new StreamReader(path, System.Text.Encoding.Default);
            string sLine = "";
            sLine = s.ReadLine();
            string nameOfLayer = "";
            int LayerIndex = 0;
            // Counts lines read so far, starting at 1 for the first line, so the error message
            // shows roughly where parsing stopped.
            int lineCount = 1;
            try
            {
                do
                {
                    if (sLine == "AcDbLayerTableRecord")
                    {
                        do
                        {
                            // ReadLine returns null at end of file, so Trim throws if no "2"
                            // follows; the catch then reports the line count.
                            sLine = s.ReadLine().Trim();
                            lineCount++;
                        }
                        while (sLine != "2");
                        sLine = s.ReadLine().Trim();
                        lineCount++;
                        nameOfLayer = sLine;
                        do
                        {
                            sLine = s.ReadLine().Trim();  
                            lineCount++;
                        }
                        while (sLine != "62");
                        sLine = s.ReadLine().Trim();
                        lineCount++;
                        // A negative colour index marks an off layer; its size is still the colour.
                        LayerIndex = Math.Abs(int.Parse(sLine));
                        list.Add(new LayerAndColorDxfIndex(nameOfLayer, LayerIndex));
                    }
                    sLine = s.ReadLine();
                    lineCount++;
                }
                while (sLine != null);
            }
            catch (Exception e)
            {
                MessageBox.Show(lineCount.ToString() + ": " + e.ToString());
            }
            finally
            {
                s.Close();
            }
        }
    }
}

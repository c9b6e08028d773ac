/*
 * Reads layer tables and header units from text DXF files, detects a file's text encoding, rotates
 * graphic objects by quarter turns without trigonometry, parses hex character codes and builds
 * fillet points at a polyline corner. GetLayerListFromDxf first picks an encoding through
 * GetEncodingFromFile, which tries byte order marks and then strict decoding. While it scans the
 * file it stores that encoding in actualEncoding and the unit flag in bUnit, which the
 * GetDxfEncoding and GetUnitMM properties then report. SetDxfEncoding writes the same two fields
 * directly, and the next layer scan overwrites both.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

// Повороты выполнены не тригонометрией для большей надежности
namespace TelmeDor
{
  #region "converter Dxf"

  public partial class DxfConverter
  {
    private float fProgressPercent;
    private bool bGetHasDxfBlocks;

    public float GetOpenProgressPercent
    {
      get { return fProgressPercent; }
    }

    // поворачивает графический объект на угол
    public GraphObject GetTransformObject(double RotationValue, GraphObject objectGraph, double scaleVal = 1)
    {
      // без поворота
      if ((RotationValue % 360.0 == 0) && (scaleVal == 1)) return objectGraph;
      // Past the early return the work is done on a clone, so the caller's object is not changed;
      // when the angle is a multiple of 360 and the scale is 1, the same instance is returned
      // instead, and changing it changes the input.
      GraphObject retGObj = (GraphObject) (objectGraph.Clone());

      retGObj.Scale(scaleVal);

      // The C# remainder keeps the sign of the dividend, so a negative turn is normalised here:
      // -90 gives -90 % 360 = -90, then 270.
      double Angle = RotationValue % 360.0;
      // поворот в левую сторону
      if (Angle < 0) Angle += 360.0;
      // Rotations are composed from two steps: a half turn negates both coordinates, and a quarter
      // turn maps (x, y) to (-y, x). For 270 both steps run: (x, y) becomes (-x, -y) and then (y,
      // -x).
      double checkReverceEllips = 0.0;
      // требуется переворот слева направо
      if (Angle >= 180)
      {
        // при повороте на 180 градусов
        retGObj.StartPoint.X = -1 * retGObj.StartPoint.X;
        retGObj.StartPoint.Y = -1 * retGObj.StartPoint.Y;
        retGObj.EndPoint.X = -1 * retGObj.EndPoint.X;
        retGObj.EndPoint.Y = -1 * retGObj.EndPoint.Y;
        retGObj.CenterPoint.X = -1 * retGObj.CenterPoint.X;
        retGObj.CenterPoint.Y = -1 * retGObj.CenterPoint.Y;
        if (retGObj.SplinePoints != null)
        {
          for (int i = 0; i < retGObj.SplinePoints.Count; i++)
          {
            checkReverceEllips = 0.0;
            // Hatch spline entries whose knot value is 2 get the whole angle added to PointZ and
            // Alpha. Requiring exactly 180 here keeps a 270 turn from adding it twice, because the
            // quarter-turn loop below adds 270 to those entries.
            if ((retGObj.Type == DxfItemType.Hatch) && (Angle == 180) && (retGObj.SplineDef.KnotPoints.Count > i) && (retGObj.SplineDef.KnotPoints[i] == 2))
            {
              checkReverceEllips = Angle;
            }
            retGObj.SplinePoints[i] = new SplinePointsItem(-1 * retGObj.SplinePoints[i].PointX,
              -1 * retGObj.SplinePoints[i].PointY,
              retGObj.SplinePoints[i].PointZ + checkReverceEllips,
              retGObj.SplinePoints[i].Radius,
              retGObj.SplinePoints[i].Alpha + checkReverceEllips);
          }
        }

        if (retGObj.SplineDef.FitPoints != null)
        {
          for (int i = 0; i < retGObj.SplineDef.FitPoints.Count; i++)
          {
            // Fit points get the same negation; Z is kept.
            retGObj.SplineDef.FitPoints[i] = new DoublePointXYZ(-1 * retGObj.SplineDef.FitPoints[i].X,
              -1 * retGObj.SplineDef.FitPoints[i].Y,
              retGObj.SplineDef.FitPoints[i].Z);
          }
        }

      }
      // поворот 90, 270 градусов
      if ((Angle % 180) != 0)
      {
        // x holds the old X so that the old value can be written to Y after X is replaced by -Y.
        double x = retGObj.StartPoint.X;
        retGObj.StartPoint.X = -1 * retGObj.StartPoint.Y;
        retGObj.StartPoint.Y = x;
        x = retGObj.EndPoint.X;
        retGObj.EndPoint.X = -1 * retGObj.EndPoint.Y;
        retGObj.EndPoint.Y = x;
        x = retGObj.CenterPoint.X;
        retGObj.CenterPoint.X = -1 * retGObj.CenterPoint.Y;
        retGObj.CenterPoint.Y = x;
        if (retGObj.SplinePoints != null)
        {
          for (int i = 0; i < retGObj.SplinePoints.Count; i++)
          {
            checkReverceEllips = 0.0;
            // Any quarter-turn angle (90 or 270) is added in full here to the Z and Alpha of hatch
            // entries with knot value 2.
            if ((retGObj.Type == DxfItemType.Hatch) && (retGObj.SplineDef.KnotPoints.Count > i) && (retGObj.SplineDef.KnotPoints[i] == 2))
            {
              checkReverceEllips = Angle;
            }
            retGObj.SplinePoints[i] = new SplinePointsItem(-1 * retGObj.SplinePoints[i].PointY, retGObj.SplinePoints[i].PointX,
              retGObj.SplinePoints[i].PointZ + checkReverceEllips, retGObj.SplinePoints[i].Radius,
              retGObj.SplinePoints[i].Alpha + checkReverceEllips);
          }


          // This ellipse handling runs only when SplinePoints is not null.
          if (retGObj.Type == DxfItemType.Ellipse)
          {
            // On a quarter turn TextHeight and LineWidth are exchanged for ellipses; a half turn
            // leaves them in place.
            double rd = retGObj.TextHeight;
            retGObj.TextHeight = retGObj.LineWidth;
            retGObj.LineWidth = rd;

            // count90 is 1 for 90 and 3 for 270. Each pass moves the entry at index 3 to the
            // front, which rotates the first four entries by one place; with three or fewer
            // entries nothing moves.
            int count90 = Convert.ToInt32((Angle % 360) / 90);
            if (retGObj.SplinePoints.Count > 3)
            {
              for (int i = 0; i < count90; i++)
              {
                SplinePointsItem sitem = retGObj.SplinePoints[3];
                retGObj.SplinePoints.RemoveAt(3);
                retGObj.SplinePoints.Insert(0, sitem);
              }
            }


            // Angle drops by 90 so the ellipse's start and end angles grow by 0 for a 90 turn and
            // by 180 for a 270 turn.
            Angle -= 90;
          }
        }


        if (retGObj.SplineDef.FitPoints != null)
        {
          for (int i = 0; i < retGObj.SplineDef.FitPoints.Count; i++)
          {
            retGObj.SplineDef.FitPoints[i] = new DoublePointXYZ(-1 * retGObj.SplineDef.FitPoints[i].Y,
                        retGObj.SplineDef.FitPoints[i].X,
              retGObj.SplineDef.FitPoints[i].Z);
          }
        }

      }
      else
      {
        if (retGObj.Type == DxfItemType.Ellipse)
        {

          // For no turn or a half turn, count90 comes from the raw RotationValue: 180 gives 2, and
          // -180 gives -2, made 2 by the next line. With 0 or 360 and only a scale change it is 0,
          // so no entries move.
          int count90 = Convert.ToInt32((RotationValue % 360) / 90);
          if (RotationValue < 0) count90 *= -1;
          if (retGObj.SplinePoints.Count > 3)
          {
            for (int i = 0; i < count90; i++)
            {
              SplinePointsItem sitem = retGObj.SplinePoints[3];
              retGObj.SplinePoints.RemoveAt(3);
              retGObj.SplinePoints.Insert(0, sitem);
            }
          }

        }
      }

      // The added angle is the normalised value after any ellipse adjustment; the sums are not
      // wrapped and can pass 360.
      retGObj.StartAngle += Angle;
      retGObj.EndAngle += Angle;
      return retGObj;
    }
    /// <summary>
    /// One byte becomes the char directly, and two bytes are read high byte first: "0041" gives
    /// bytes 0x00 and 0x41, so the char is 0x0041. An empty string or more than two bytes throws an
    /// Exception whose message is the input.
    /// </summary>
    public static char HexToUnicode(string hex)
    {
      byte[] Bytes = HexToBytes(hex);
      char result;
      if (Bytes.Length == 1)
        result = (char)Bytes[0];
      else
        if (Bytes.Length == 2)
          result = (char)((Bytes[0] << 8) + Bytes[1]);
      else
        throw new Exception(hex);
      return result;
    }
    public static byte[] HexToBytes(string hex)
    {
      hex = hex.Trim();
      // A trailing odd digit is dropped: "ABC" yields one byte, 0xAB. A pair that is not hex makes
      // byte.Parse throw.
      byte[] bytes = new byte[hex.Length / 2];
      for (int i = 0; i < bytes.Length; i++)
        bytes[i] = byte.Parse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
      return bytes;
    }

    /// <summary>
    /// Treats secondPoint as the corner between legs to firstPoint and thirdPoint and finds where a
    /// round of radius r touches each leg. On return pointList holds first point, first tangent
    /// point, second tangent point and third point in that order.
    /// </summary>
    public bool GetChamOrRoundPointsBetwLines(XYvector firstPoint, XYvector secondPoint, XYvector thirdPoint, double r, ref List<XYvector> pointList, ref XYvector center, ref bool bClockWise)
    {
      bool bRet = false;
      bClockWise = false;
      try
      {
        // A passed list is cleared and reused, so earlier contents are lost; a null list is
        // replaced with a new one.
        if (pointList == null) pointList = new List<XYvector>();
        else if (pointList.Count > 0) pointList.Clear();
        pointList.Add(firstPoint);
        // получим уголы
        double angle = 0, dist = 0.0;
        XYvector a = firstPoint;
        XYvector p = secondPoint;
        XYvector b = thirdPoint;
        // l1 and l2 are unit vectors from the corner along each leg.
        XYvector L1 = a - p;
        XYvector l1 = (1.0 / L1.Length) * L1;
        XYvector L2 = b - p;
        XYvector l2 = (1.0 / L2.Length) * L2;
        // The product of the two unit vectors serves as the cosine of the corner angle. With
        // p=(0,0), a=(2,0), b=(0,2) and r=1, the angle is 90 degrees, dist = 1/tan(45°) = 1, and
        // the tangent points are (1,0) and (0,1).
        angle = Math.Acos(l1 * l2);
        dist = r / Math.Tan(angle / 2.0);
        XYvector point1 = p + dist * l1;
        XYvector point2 = p + dist * l2;
        pointList.Add(new XYvector(point1.x, point1.y));
        pointList.Add(new XYvector(point2.x, point2.y));
        // расчет центра
        l1 = new XYvector(l1.y, -l1.x);
        center = point1 + r * l1;
        XYvector L3 = point1 - p;
        XYvector L4 = point2 - p;
        // расчет направления
        pointList.Add(thirdPoint);
        // The result is true only when each tangent point lies strictly inside its leg. In the
        // example above, legs of length 2 are compared with distances of 1, so the result is true.
        bRet = (L1.Length > L3.Length) && (L2.Length > L4.Length);
        L1 = point1 - a;
        L2 = b - point2;
        // The turning direction is taken from the sign of the cross product of the first point to
        // the first tangent point and the second tangent point to the third point.
        bClockWise = (XYvector.CrossProduct(L1, L2) < 0);
      }
      catch { }
      // On any exception bRet stays false, and pointList may already hold some points.
      return bRet;
    }

    public DxfConverterVersion SettingsDxfConverterVersion
    {
      get { return verRead; }
      set { verRead = value; }
    }

    public bool HasDxfBlocks
    {
      get { return bGetHasDxfBlocks; }
      set { bGetHasDxfBlocks = value; }
    }

    public bool GetUnitMM
    {
      get { return bUnit; }
    }

    public Encoding GetDxfEncoding
    {
      get { return actualEncoding; }
    }

    public void SetDxfEncoding(Encoding setEnc, bool unit)
    {
      actualEncoding = setEnc;
      bUnit = unit;
    }

    // читает список слоев из файла
    public SortedList<string, LayerProperties> GetLayerListFromDxf(string filename)
    {
      // Scans the file line by line for layer table records and sections. Layers are keyed by
      // name, and the first entry found for a name wins.
      SortedList<string, LayerProperties> layerList = new SortedList<string, LayerProperties>();
      Encoding encoding = GetEncodingFromFile(filename);
      // When no encoding can be detected, Config.EncodingDefault is used. The chosen encoding is
      // stored before parsing so GetDxfEncoding reports it.
      if (encoding == null) encoding = Config.EncodingDefault;
      actualEncoding = encoding;
      // With byte order mark detection on, a mark in the file can still override the chosen
      // encoding.
      StreamReader reader = new StreamReader(filename, encoding, true, 512);
      try
      {
      // Units default to metric and change only if the header's $MEASUREMENT value is something
      // other than 1.
      bUnit = true;
      int groupCode = -1;
      string value = "";
      bool bLayerFound = false;
      bool bReadLine = true;
      string currentLayer = "";
      string line = "";
      LayerProperties layer = default(LayerProperties);
      while (!reader.EndOfStream)
      {
        // bReadLine is cleared when a record loop has already consumed the next "LAYER" marker, so
        // that line is processed again without reading another.
        if (bReadLine) line = reader.ReadLine();
        bReadLine = true;
        // текущий слой
        if (!bLayerFound && line == "$CLAYER")
        {
          // The current layer name is taken only while no table or section has been seen: the line
          // after $CLAYER must be group code 8, and the name follows it.
          line = reader.ReadLine().Trim();
          if (line == "8") currentLayer = reader.ReadLine();
        }
        // таблица слоев
        if (line == "AcDbLayerTableRecord" || line == "LAYER")
        {
          bLayerFound = true;
          line = "";
          groupCode = 0;
          value = "";
          layer = new LayerProperties(true);
          // Reads code and value pairs until a code of 0 or less. A code line that is not a number
          // also ends the loop, as does null at end of file, since Replace then throws and the
          // catch sets the code to 0.
          do
          {
            string codeLine = reader.ReadLine();
            try
            {
              groupCode = Convert.ToInt32(codeLine.Replace(" ", ""));
              value = reader.ReadLine();
            }
            catch { groupCode = 0; }
            switch (groupCode)
            {
              case 2:
                layer.Name = value;
                break;
              case 70:
                layer.Frozen = false;
                try
                {
                  int flags = Convert.ToInt32(value.Replace(" ", ""));
                  // Only flag values of exactly 1 or 2 mark the layer frozen.
                  if (flags == 1 || flags == 2) layer.Frozen = true;
                }
                catch { }
                break;
              case 62:
                layer.Off = false;
                int colorIndex = 0;
                try
                {
                  colorIndex = Convert.ToInt32(value.Replace(" ", ""));
                  // The color is stored as an absolute value; a negative index also turns the
                  // layer off and hides it, and an unparsable index falls back to 7.
                  layer.DefaultColorIndex = Math.Abs(colorIndex);
                }
                catch { layer.DefaultColorIndex = 7; }
                if (colorIndex < 0)
                {
                  layer.Off = true;
                  layer.Visible = false;
                }
                break;
              case 6:
                layer.Linetype = value;
                break;
            }
          } while (groupCode > 0);
          // The loop has just read the code-0 value of the next record, so a "LAYER" value is
          // replayed by the outer loop.
          if (value == "LAYER")
          {
            bReadLine = false;
            line = "LAYER";
          }
          // Index is the list count before the insert, so it matches the layer's position only
          // when the layer is added; records with empty or duplicate names are skipped.
          layer.Index = layerList.Count;
          if (layer.Name != null && layer.Name.Length > 0 && !layerList.ContainsKey(layer.Name))
            layerList.Add(layer.Name, layer);
        }
        // секции файла
        if (line == "SECTION")
        {
          // Reads a whole section until a code-0 ENDSEC or end of file. Each code-0 item starts a
          // new entry, and the entry being built is flushed first.
          bLayerFound = true;
          line = "";
          groupCode = 0;
          value = "";
          bool bMetric = true;
          bool bHeader = false;
          bool bLayerEntry = false;
          bool bFirstPair = true;
          bool bBlocks = false;
          int headerVariable = 0;
          layer = new LayerProperties(true);
          do
          {
            string codeLine = reader.ReadLine();
            try
            {
              groupCode = Convert.ToInt32(codeLine.Replace(" ", ""));
              value = reader.ReadLine();
            }
            catch { groupCode = 0; }
            // имя секции
            if (bFirstPair)
            {
              // Only the first pair names the section; HEADER and BLOCKS switch on their special
              // handling.
              bFirstPair = false;
              if (groupCode == 2)
              {
                if (value == "HEADER") bHeader = true;
                else if (value == "BLOCKS") bBlocks = true;
              }
            }
            if (groupCode == 0 && value == "ENDSEC")
            {
              bBlocks = false;
              bHeader = false;
            }
            // Every code-0 value other than ENDSEC closes the previous entry: it is added if it
            // has a new, non-empty name. A new entry is then started, built with !bBlocks, so
            // entries inside BLOCKS are built with false.
            if (groupCode == 0 && value != "ENDSEC")
            {
              bLayerEntry = value == "LAYER";
              layer.Index = layerList.Count;
              if (layer.Name != null && layer.Name.Length > 0 && !layerList.ContainsKey(layer.Name))
                layerList.Add(layer.Name, layer);
              layer = new LayerProperties(!bBlocks);
            }
            // переменные заголовка
            if (bHeader)
            {
              switch (groupCode)
              {
                case 9:
                  switch (value)
                  {
                    case "$ACADVER":
                      headerVariable = 1;
                      break;
                    case "$MEASUREMENT":
                      headerVariable = 2;
                      break;
                    case "$DWGCODEPAGE":
                      headerVariable = 3;
                      break;
                    default:
                      headerVariable = 0;
                      break;
                  }
                  break;
                case 70:
                  if (headerVariable == 2)
                  {
                    try
                    {
                      // A $MEASUREMENT value of 1 means metric; a value that does not parse leaves
                      // bUnit unchanged.
                      bMetric = Convert.ToInt32(value.Replace(" ", "")) == 1;
                      bUnit = bMetric;
                    }
                    catch { }
                  }
                  break;
              }
            }
            // LAYER entries take their name from code 2; all other entities register the layer
            // named by code 8, so a layer used only by entities is still listed.
            if (bLayerEntry)
            {
              switch (groupCode)
              {
                case 2:
                  if (bBlocks)
                  {
                    // Inside BLOCKS a known layer's color, frozen flag, linetype and off flag are
                    // copied, and the name gets a prefix: "Walls" becomes "Block_Walls".
                    if (layerList.ContainsKey(value))
                    {
                      layer.DefaultColorIndex = layerList[value].DefaultColorIndex;
                      layer.Frozen = layerList[value].Frozen;
                      layer.Linetype = layerList[value].Linetype;
                      layer.Off = layerList[value].Off;
                    }
                    value = "Block_" + value;
                  }
                  layer.Name = value;
                  break;
                case 70:
                  layer.Frozen = false;
                  try
                  {
                    int flags = Convert.ToInt32(value.Replace(" ", ""));
                    if (flags == 1 || flags == 2) layer.Frozen = true;
                  }
                  catch { }
                  break;
                case 62:
                  layer.Off = false;
                  int colorIndex = 0;
                  try
                  {
                    colorIndex = Convert.ToInt32(value.Replace(" ", ""));
                    // Inside BLOCKS a zero color keeps the color copied from the named layer;
                    // elsewhere zero is stored.
                    if (colorIndex != 0 || !bBlocks) layer.DefaultColorIndex = Math.Abs(colorIndex);
                  }
                  catch { layer.DefaultColorIndex = 7; }
                  if (colorIndex < 0)
                  {
                    layer.Off = true;
                    layer.Visible = false;
                  }
                  break;
                case 6:
                  layer.Linetype = value;
                  break;
              }
            }
            else
            {
              switch (groupCode)
              {
                case 8:
                  if (bBlocks)
                  {
                    if (layerList.ContainsKey(value))
                    {
                      layer.DefaultColorIndex = layerList[value].DefaultColorIndex;
                      layer.Frozen = layerList[value].Frozen;
                      layer.Linetype = layerList[value].Linetype;
                      layer.Off = layerList[value].Off;
                    }
                    value = "Block_" + value;
                  }
                  layer.Name = value;
                  break;
                case 62:
                  layer.Off = false;
                  int colorIndex = 0;
                  try
                  {
                    colorIndex = Convert.ToInt32(value.Replace(" ", ""));
                    if (colorIndex != 0 || !bBlocks) layer.DefaultColorIndex = Math.Abs(colorIndex);
                  }
                  catch { layer.DefaultColorIndex = 7; }
                  if (colorIndex < 0)
                  {
                    layer.Off = true;
                    layer.Visible = false;
                  }
                  break;
              }
            }
          } while ((groupCode > 0 || value != "ENDSEC") && !reader.EndOfStream);
        }
      }
      // слои не найдены
      if (layerList.Count < 1)
      {
        // When nothing is found, layer "0" with color 7 and linetype "Continouis" is added, plus
        // the $CLAYER layer if one was read.
        layer = new LayerProperties(7, "Continouis", "0");
        layerList.Add(layer.Name, layer);
        if (currentLayer.Length > 0)
        {
          layer = new LayerProperties(7, "Continouis", currentLayer);
          layerList.Add(layer.Name, layer);
        }
      }
      return layerList;
      }
      finally
      {
        // The reader is closed on every path, including exceptions from parsing.
        reader.Close();
      }
    }

    // определяет кодировку файла
    public static Encoding GetEncodingFromFile(string filename)
    {
      // Detection goes in a fixed order: byte order mark, then strict UTF-8, then ISO-8859-1, then
      // UTF-7. The first that succeeds is returned, and null means none succeeded.
      Encoding encodingByBom = GetEncodingByBOM(filename);
      if (encodingByBom != null) return encodingByBom;
      Encoding encodingUtf8 = GetEncodingByParsing(filename, Encoding.UTF8);
      if (encodingUtf8 != null) return encodingUtf8;
      Encoding encodingLatin = GetEncodingByParsing(filename, Encoding.GetEncoding("iso-8859-1"));
      if (encodingLatin != null) return encodingLatin;
      Encoding encodingUtf7 = GetEncodingByParsing(filename, Encoding.UTF7);
      if (encodingUtf7 != null) return encodingUtf7;
      return null;
    }

    private static Encoding GetEncodingByBOM(string filename)
    {
      byte[] bom = new byte[4];
      using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
      {
        // A file shorter than four bytes leaves the remaining bytes zero.
        stream.Read(bom, 0, 4);
      }
      // Only the standard byte order mark prefixes are compared; a file without one returns null.
      if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return Encoding.UTF7;
      if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return Encoding.UTF8;
      if (bom[0] == 0xff && bom[1] == 0xfe) return Encoding.Unicode;
      if (bom[0] == 0xfe && bom[1] == 0xff) return Encoding.BigEndianUnicode;
      if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return Encoding.UTF32;
      return null;
    }

    private static Encoding GetEncodingByParsing(string filename, Encoding encoding)
    {
      // The exception fallbacks make invalid bytes throw instead of being replaced, so a file that
      // does not decode cleanly makes this method return null.
      Encoding encodingVerifier = Encoding.GetEncoding(encoding.BodyName, new EncoderExceptionFallback(), new DecoderExceptionFallback());
      try
      {
        using (StreamReader reader = new StreamReader(filename, encodingVerifier, true))
        {
          reader.ReadToEnd();
          // CurrentEncoding is read after the whole file is read, so a byte order mark found by
          // the reader is reflected here.
          return reader.CurrentEncoding;
        }
      }
      catch { }
      // Any exception, including a file that cannot be opened, ends up here as null.
      return null;
    }
  }

  #endregion
}

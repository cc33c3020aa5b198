/*
 * Groups stateless helpers: XmlFileHelper reads and updates XML files, FileSystemHelper resolves
 * the system folder and creates directories, and ScreenCapture copies a screen rectangle into
 * bitmaps. Most XML methods load the whole file into an XmlDocument with XmlResolver set to null,
 * so no external resources are fetched. They locate a parent node by XPath and scan its direct
 * children by element name. The update methods save the document back to the same path even when
 * nothing matched. Failures are rethrown to the caller except in ReadXmlDataSet, which returns
 * null instead.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;
//Start - Utility Function
public sealed class XmlFileHelper
{
    #region Constructor

    public XmlFileHelper()
    {
    }

    #endregion

    #region Public Methods

    public static string GetAppFilePath(string strFileName)
    {
        Assembly assCurrent = System.Reflection.Assembly.GetExecutingAssembly();
        string strPath = assCurrent.CodeBase;
        return strPath.Substring(8, strPath.LastIndexOf(StringLookup.ta(1735220091)) - 11) + strFileName;
    }

    public static string ReadXmlNodeText(string strXmlFilePath, string strXmlNodePath)
    {
        string strInnertext = null;
        try
        {
            XmlDocument oXmlDoc = new XmlDocument();
            oXmlDoc.XmlResolver = null;
            oXmlDoc.Load(strXmlFilePath);
            XmlNode node = oXmlDoc.SelectSingleNode(strXmlNodePath);
            // An XPath that matches nothing leaves node null, so this throws
            // NullReferenceException, which the catch rethrows.
            strInnertext = node.InnerText;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return strInnertext;
    }

    public string BuildAppFilePath(string strFileName)
    {
        string strPath = string.Empty;
        // Uses the AppDomain base directory, not the assembly CodeBase used by GetAppFilePath.
        strPath = System.AppDomain.CurrentDomain.BaseDirectory + StringLookup.ta(1735220083) + strFileName;
        return (strPath);
    }

    /// <summary>
    /// Returns null when the file is absent or cannot be read, or its first table has no rows.
    /// </summary>
    public DataSet ReadXmlDataSet(string strXMLPath)
    {
        DataSet pdsData = new DataSet();
        FileInfo fiXML = new FileInfo(strXMLPath);
        if (fiXML.Exists)
        {
            try
            {
                pdsData.ReadXml(strXMLPath);
            }
            catch (Exception)
            {
                pdsData = null;
            }
        }
        else
        {
            pdsData = null;
        }
        if (pdsData != null)
        {
            // Tables[0] throws if the file loaded but produced no table. A first table without
            // rows is treated like a missing file.
            if (pdsData.Tables[0].Rows.Count < 1)
                pdsData = null;
        }
        return (pdsData);
    }

    public Hashtable ReadXmlAttributes(string strFilePath, string strNode)
    {
        Hashtable htValues = new Hashtable();
        try
        {
            XmlDocument oXmlDoc = new XmlDocument();
            oXmlDoc.XmlResolver = null;
            oXmlDoc.Load(strFilePath);
            XmlNodeList objNl = oXmlDoc.SelectSingleNode(strNode).ChildNodes;
            foreach (XmlNode objXNode in objNl)
            {
                // The cast throws if a child is not an element, such as a comment or text node, so
                // the parent must hold elements only; the same holds for every loop below.
                XmlElement objXEle = (XmlElement)objXNode;
                // Hashtable.Add throws on a duplicate key, so two children with the same attribute
                // value abort the whole read.
                htValues.Add(objXEle.GetAttribute(StringLookup.ta(1735220033)), objXEle.InnerText.Trim());
            }
        }
        catch (Exception)
        {
            throw;
        }
        return htValues;
    }

    public string ReadXmlElementText(string strFilePath, string strKey, string strNode)
    {
        string strValue = null;
        try
        {
            XmlDocument oXmlDoc = new XmlDocument();
            oXmlDoc.XmlResolver = null;
            oXmlDoc.Load(strFilePath);
            XmlNodeList objNl = oXmlDoc.SelectSingleNode(strNode).ChildNodes;
            foreach (XmlNode objXNode in objNl)
            {
                XmlElement objXEle = (XmlElement)objXNode;
                // Only the first child with that name is used; the method returns null when none
                // matches.
                if (objXEle.Name == strKey)
                {
                    strValue = objXEle.InnerText.Trim();
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return strValue;
    }

    public string ReadXmlAttributeValue(string strFilePath, string strKey, string strNode, string strAttr)
    {
        string strValue = null;
        try
        {
            XmlDocument oXmlDoc = new XmlDocument();
            oXmlDoc.XmlResolver = null;
            oXmlDoc.Load(strFilePath);
            XmlNodeList objNl = oXmlDoc.SelectSingleNode(strNode).ChildNodes;
            foreach (XmlNode objXNode in objNl)
            {
                XmlElement objXEle = (XmlElement)objXNode;
                if (objXEle.Name == strKey)
                {
                    // Throws NullReferenceException if the matching element lacks strAttr.
                    strValue = objXEle.Attributes[strAttr].Value;
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return strValue;
    }

    public bool UpdateXmlElementText(string strFilePath, string strKey, string strValue, string strNode)
    {
        bool lblnState = false;
        try
        {
            XmlDocument oXmlDoc = new XmlDocument();
            oXmlDoc.XmlResolver = null;
            oXmlDoc.Load(strFilePath);
            XmlNodeList objNl = oXmlDoc.SelectSingleNode(strNode).ChildNodes;
            foreach (XmlNode objXNode in objNl)
            {
                XmlElement objXEle = (XmlElement)objXNode;
                if (objXEle.Name == strKey)
                {
                    objXEle.InnerText = strValue;
                    lblnState = true;
                    break;
                }
            }
            // Saves even when no child matched, so the file is rewritten and a false return is the
            // only sign that nothing changed.
            oXmlDoc.Save(strFilePath);
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return lblnState;
    }

    public bool UpdateXmlElementAndAttribute(string strFilePath, string strKey, string strValue, string strNode, string strAttr, string strAttrValue)
    {
        bool lblnState = false;
        try
        {
            XmlDocument oXmlDoc = new XmlDocument();
            oXmlDoc.XmlResolver = null;
            oXmlDoc.Load(strFilePath);
            XmlNodeList objNl = oXmlDoc.SelectSingleNode(strNode).ChildNodes;
            foreach (XmlNode objXNode in objNl)
            {
                XmlElement objXEle = (XmlElement)objXNode;
                if (objXEle.Name == strKey)
                {
                    objXEle.InnerText = strValue;
                    // The text is set before the attribute. If the attribute is missing, this line
                    // throws before Save, so the file keeps both old values.
                    objXEle.Attributes[strAttr].Value = strAttrValue;
                    lblnState = true;
                    break;
                }
            }
            oXmlDoc.Save(strFilePath);
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return lblnState;
    }

    public bool UpdateXmlElementsFromTable(string strFilePath, Hashtable htElement, string strNode)
    {
        bool lblnState = false;
        try
        {
            XmlDocument oXmlDoc = new XmlDocument();
            oXmlDoc.XmlResolver = null;
            oXmlDoc.Load(strFilePath);
            XmlNodeList objNl = oXmlDoc.SelectSingleNode(strNode).ChildNodes;
            // Each table entry is matched against the children by name, and only the first match
            // is updated. Keys with no matching element are ignored, and the result is true if at
            // least one element changed. Example: entries a=1 and zz=2 over children a and b
            // update a only and return true.
            foreach (DictionaryEntry de in htElement)
            {
                foreach (XmlNode objXNode in objNl)
                {
                    XmlElement objXEle = (XmlElement)objXNode;
                    if (objXEle.Name == de.Key.ToString())
                    {
                        objXEle.InnerText = de.Value.ToString();
                        lblnState = true;
                        break;
                    }
                }
            }
            oXmlDoc.Save(strFilePath);
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return lblnState;
    }

    #endregion
}
//End - Utility Function


//Start - Directory Management Functions
public sealed class FileSystemHelper
{
    #region Constructor

    public FileSystemHelper()
    {
    }

    #endregion

    #region Public Methods

    public static string GetSystemFolderPath()
    {
        return Environment.GetFolderPath(Environment.SpecialFolder.System);
    }

    /// <summary>
    /// Returns true also when the folder already exists, since CreateDirectory then does nothing.
    /// Any exception gives false.
    /// </summary>
    public static bool TryCreateDirectory(string strPath)
    {
        bool lstate = true;
        try
        {
            System.IO.Directory.CreateDirectory(strPath);
            return (lstate);
        }
        catch (Exception)
        {
            lstate = false;
            return (lstate);
        }
    }

    #endregion
}
//End - Directory Management Functions

//Start - Screenshot capture function
internal sealed class ScreenCapture
{
    #region Constructor

    public ScreenCapture()
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Copies the screen area at sourceLoc to destinationLoc inside a bitmap of s's size and writes
    /// it as BMP. Only the size of s is used, not its position.
    /// </summary>
    public static void SaveScreenshot(Point sourceLoc, Point destinationLoc, Rectangle s, string FileName)
    {
        using (Bitmap bmp = new Bitmap(s.Width, s.Height))
        {
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.CopyFromScreen(sourceLoc, destinationLoc, s.Size);
            }

            bmp.Save(FileName, System.Drawing.Imaging.ImageFormat.Bmp);
        }
    }

    /// <summary>
    /// Returns num_of_screenshots bitmaps that the caller owns and must dispose. Each capture is
    /// followed by a sleep of time_until_run*100 ms, including after the last one, so 20 shots at
    /// 10 block for 20 s. Zero shots returns an empty list.
    /// </summary>
    public static ArrayList CaptureScreenSequence(Point sourceLoc, Point destinationLoc, Rectangle s, int time_until_run, int num_of_screenshots)
    {
        ArrayList Images = new ArrayList();


        for (int i = 0; i < num_of_screenshots; ++i)
        {
            Bitmap bmp = new Bitmap(s.Width, s.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.CopyFromScreen(sourceLoc, destinationLoc, s.Size);
            }

            Images.Add(bmp);

            System.Threading.Thread.Sleep(time_until_run * 100);
        }

        return Images;
    }

    /// <summary>
    /// Runs the same capture loop as CaptureScreenSequence but adds to the caller's list, which
    /// must not be null; earlier entries stay in place.
    /// </summary>
    public static void AppendScreenSequence(Point sourceLoc, Point destinationLoc, Rectangle s, int time_until_run, int num_of_screenshots, ref ArrayList images)
    {


        for (int i = 0; i < num_of_screenshots; ++i)
        {
            Bitmap bmp = new Bitmap(s.Width, s.Height);
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.CopyFromScreen(sourceLoc, destinationLoc, s.Size);
                }
                images.Add(bmp);
            }
            System.Threading.Thread.Sleep(time_until_run * 100);
        }
    }

    #endregion
}
//End - Screenshot capture function

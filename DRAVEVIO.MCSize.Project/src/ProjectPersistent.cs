/*
 * Saves a configuration to a project file and loads one back, using six helper objects that each
 * point back here and share one XmlDocument for the length of a call. Loading reads the file and
 * checks the version in the root's attributes. It then rebuilds the document text around a DTD
 * chosen from the file's entity and validates it. Only after that does it reset the design engine
 * and configuration and let ProjPerUnit read the units. RestoreDimStates then redimensions the
 * loaded tree and reports progress through the project interface. Config must be set before either
 * call.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using DRAVEVIO.MCSize.Globals;


namespace DRAVEVIO.MCSize.Project
{
    public class ProjectPersistent
    {
        /// <summary>
        /// Each helper gets this object as its Persistent, which is how ProjPerUnit reaches
        /// UnitParamPersistent and Config. openStatus starts true so a first load dimensions
        /// normally.
        /// </summary>
        public ProjectPersistent()
        {
            theUnit = new ProjPerUnit();
            theUnit.Persistent = this;

            theUnitParam = new ProjPerUnitParam();
            theUnitParam.Persistent = this;

            theUnitParamItem = new ProjPerUnitParamItem();
            theUnitParamItem.Persistent = this;

            theUnitResultItem = new ProjPerUnitResultItem();
            theUnitResultItem.Persistent = this;

            theResItem = new ProjPerResItem();
            theResItem.Persistent = this;

            theResCurveItem = new ProjPerResCurveItem();
            theResCurveItem.Persistent = this;

            openStatus = true;
        }

        #region Public method and properties
        public Configuration Config
        {
            get { return config; }
            set { config = value; }
        }
        public bool OpenStatus
        {
            get { return openStatus; }
            set { openStatus = value; }
        }

        public ProjPerUnit UnitPersistent
        {
            get { return theUnit; }
        }

        public ProjPerUnitParam UnitParamPersistent
        {
            get { return theUnitParam; }
        }

        public ProjPerUnitParamItem UnitParamItemPersistent
        {
            get { return theUnitParamItem; }
        }

        public ProjPerUnitResultItem UnitResultItemPersistent
        {
            get { return theUnitResultItem; }
        }

        public ProjPerResItem ResultItemPersistent
        {
            get { return theResItem; }
        }

        public ProjPerResCurveItem ResultCurveItemPersistent
        {
            get { return theResCurveItem; }
        }

        #endregion

        #region ProductData methods
        /// <summary>
        /// Format "2" treats fileNamePath as XML text and "1" as a file path. Any other value
        /// leaves the document empty, so DocumentElement is null and the next read throws. Returns
        /// Failed when the user declines a newer version or the rebuilt text fails validation.
        /// </summary>
        public ReturnType LoadProjectXml(string fileNamePath, string format)
        {
            string prodType;
            XmlDocument xmlTmp;
            string dtdVersion;
            float version;
            string dtd = string.Empty;
            string doc = string.Empty;
            string result = string.Empty;

            xmlTmp = new XmlDocument();
            // With no resolver, the DOCTYPE and any external references are not fetched from disk
            // or network.
            xmlTmp.XmlResolver = null;
            // Only the unit, parameter and parameter item helpers take part in loading.
            theUnit.XmlDoc = xmlTmp;
            theUnitParam.XmlDoc = xmlTmp;
            theUnitParamItem.XmlDoc = xmlTmp;
            if (format.Equals("2"))
                xmlTmp.LoadXml(fileNamePath);
            else if (format.Equals("1"))
                xmlTmp.Load(fileNamePath);

            prodType = xmlTmp.DocumentElement.Attributes.GetNamedItem("ProductIndex").Value;

            // The first entity's text ends in the DTD version after its last hyphen; the entity
            // SaveProjectXml writes yields "1.0".
            dtd = xmlTmp.DocumentType.Entities.Item(0).InnerText;
            dtdVersion = dtd.Substring(dtd.LastIndexOf("-") + 1, dtd.Length - dtd.LastIndexOf("-") - 1);


            // Read by position: SaveProjectXml writes ProductIndex first and Version second, so
            // this is "MCSize-1.7" and the part after the last hyphen is "1.7".
            string version1 = xmlTmp.DocumentElement.Attributes.Item(1).Value;

            string decimalcomma = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string formatedversion;
            formatedversion = version1.Substring(version1.LastIndexOf("-") + 1, version1.Length - version1.LastIndexOf("-") - 1);
            // float.Parse uses the current culture, so the dot is swapped for that culture's
            // decimal separator; on a comma culture "1.7" becomes "1,7" and parses to 1.7.
            formatedversion = formatedversion.Replace(".", decimalcomma);
            version = float.Parse(formatedversion);

            // Files newer than 1.7 ask the user. No clears the shared document references, blanks
            // the last error text and returns Failed; Yes carries on.
            if (version > 1.7f)
            {
                DialogResult dr = this.Config.ConfigProjInterface.PIShowMsgBox("This is an unsupported version, Do you want to try to open it anyway?", "Version Error", MessageBoxButtons.YesNo, ErrorType.Question);
                if (dr == DialogResult.No)
                {
                    theUnit.XmlDoc = null;
                    theUnitParam.XmlDoc = null;
                    theUnitParamItem.XmlDoc = null;
                    xmlTmp = null;
                    Module.SetLastErrorTxt(string.Empty, ErrorType.NoError);
                    return ReturnType.Failed;
                }
            }

            int count = xmlTmp.DocumentElement.ChildNodes.Count;
            XmlNodeList parentList = xmlTmp.DocumentElement.ChildNodes;
            // Concatenates the outer XML of the root's children, which drops the root element's
            // own attributes and the file's DOCTYPE.
            for (int i = 0; i < parentList.Count; i++)
            {
                result += parentList[i].OuterXml;
            }

            // Only version "1.0" yields a DTD. Any other version, or a read error, gives an empty
            // string, and the rebuilt document then has no DOCTYPE.
            dtd = GetVersionDependentDTD(dtdVersion);

            string[] newparam = { "<?xml version=\"1.0\" ?>", dtd, "<Configuration>", result, "</Configuration>" };
            doc = newparam[0] + newparam[1] + newparam[2] + newparam[3] + newparam[4];

            // Validation runs before the design engine reset and config.Destroy, so a rejected
            // file does not trigger either.
            if (!this.isXmlValid(doc))
                return ReturnType.Failed;

            string[,] outputParam = null;
            config.ConfigDesignInterface.DoAction("Reset", "", "", ref outputParam);
            config.Destroy();

            xmlTmp = null;
            xmlTmp = new XmlDocument();
            xmlTmp.XmlResolver = null;
            xmlTmp.LoadXml(doc);

            // Case-insensitive parse of the saved ProductIndex; a name not in ProductType throws
            // ArgumentException. ProdType is set before the units are read.
            this.Config.ProdType = (ProductType)Enum.Parse(typeof(ProductType), prodType, true);
            theUnit.LoadXml();

            // Drops the shared document references once reading is done.
            theUnit.XmlDoc = null;
            theUnitParam.XmlDoc = null;
            theUnitParamItem.XmlDoc = null;
            xmlTmp = null;

            // Redimensioning starts only after all units and parameters are in place.
            RestoreDimStates();

            return ReturnType.AllOK;
        }

        /// <summary>
        /// CreateLongUnitId runs first so each unit's LongId is set when LoopRecursive writes it.
        /// All six helpers share the new document.
        /// </summary>
        public void SaveProjectXml(string fileNamePath)
        {
            config.CreateLongUnitId();

            XmlDocument xmlTmp = new XmlDocument();
            theUnit.XmlDoc = xmlTmp;
            theUnitParam.XmlDoc = xmlTmp;
            theUnitParamItem.XmlDoc = xmlTmp;
            theUnitResultItem.XmlDoc = xmlTmp;
            theResItem.XmlDoc = xmlTmp;
            theResCurveItem.XmlDoc = xmlTmp;

            // Request parameters on the global unit are set before any element is written.
            config.SetRequestParams(config.GlobalUnit);

            string xmlVersion = "1.7";

            // The internal entity's text ends in "-1.0", which LoadProjectXml later maps to the
            // DTD file through GetVersionDependentDTD.
            xmlTmp.LoadXml("<?xml version=\"1.0\"?>" +
                        "<!DOCTYPE Configuration [" +
                        "<!ENTITY name \"DRAVEVIO-Industry-DriveSize-ProjectFile-1.0\">" +
                        "]>" +
                        "<Configuration>" +
                        "</Configuration>");
            // LastChild is the Configuration element, which follows the declaration and the
            // DOCTYPE.
            System.Xml.XmlNode root = xmlTmp.LastChild;
            System.Xml.XmlAttribute attr;

            // ProductIndex must stay the first attribute and Version the second, because loading
            // reads Version by position.
            attr = xmlTmp.CreateAttribute("ProductIndex");
            attr.Value = config.ProdType.ToString();
            root.Attributes.SetNamedItem(attr);

            attr = xmlTmp.CreateAttribute("Version");
            attr.Value = "MCSize-" + xmlVersion;
            root.Attributes.SetNamedItem(attr);

            // The file name without folder or extension is stored as the global unit's FileName
            // parameter, so it becomes part of the saved data.
            string fileName = System.IO.Path.GetFileNameWithoutExtension(fileNamePath);
            (config.GlobalUnit.UnitParamsCol["FileName"] as UnitParam).Value = fileName;

            theUnit.SaveXml(config.GlobalUnit);

            // Case-insensitive extension check: "plant" is saved as "plant.mdd", while "Plant.MDD"
            // is kept as given.
            if (fileNamePath.ToLower().EndsWith(".mdd"))
                xmlTmp.Save(fileNamePath);
            else
            {
                fileNamePath = fileNamePath + ".mdd";
                xmlTmp.Save(fileNamePath);
            }


            theUnit.XmlDoc = null;
            theUnitParam.XmlDoc = null;
            theUnitParamItem.XmlDoc = null;
            theUnitResultItem.XmlDoc = null;
            theResItem.XmlDoc = null;
            theResCurveItem.XmlDoc = null;
            xmlTmp = null;
        }


        /// <summary>
        /// The progress maximum is ten per unit, e.g. 12 units give "max;120".
        /// </summary>
        private ReturnType RestoreDimStates()
        {
            int total = this.Config.AllUnits.Count;
            this.Config.ConfigProjInterface.PIRaiseAction("progress", "init", "max;" + (total * 10).ToString());
            this.Config.ConfigProjInterface.PIRaiseAction("progress", "tick", "max;20");
            this.Config.ConfigProjInterface.PIRaiseAction("readtree", "", "");

            // When OpenStatus is false, dimensioning is skipped: a message is added to the global
            // unit's DimErrors, the flag is set back to true for the next load, and the method
            // still returns AllOK.
            if (!this.OpenStatus)
            {
                this.Config.GlobalUnit.DimErrors.Add("Dimensioning failed because loaded values was not valid");
                this.OpenStatus = true;
                return ReturnType.AllOK;
            }

            // Synchronization, input parameters and dimensioning all start from "TR1", and results
            // are collected from "GL0".
            this.Config.SynchronizeUnits("all", "TR1");
            this.Config.SetConfInputParams("all", "TR1", "");
            this.Config.DimensionUnit("TR1");
            this.Config.GetConfUnitResults("GL0");

            foreach (Unit theUnit in this.Config.AllUnits.AllValues)
            {
                string unitType = theUnit.TypeOfUnit.UnitTypeName.ToString();

                // Except for network, grid and motor units, units with ReqSelection "0" (not
                // dimensioned when saved) return to Idle after the restore dimensioning; units
                // without ReqSelection keep their state.
                if (unitType != NodeType.Network.ToString() && unitType != NodeType.Grid.ToString() && unitType != NodeType.Motor.ToString())
                {
                    if ((theUnit.UnitParamsCol["ReqSelection"] as UnitParam)?.Value == "0")
                    {
                        theUnit.DimState = State.Idle;
                    }
                }
            }

            this.Config.ConfigProjInterface.PIRaiseAction("progress", "ready", "");
            return ReturnType.AllOK;
        }
        #endregion

        #region XML validation methods

        /// <summary>
        /// Reads the whole string through a DTD-validating reader. Validity errors go to
        /// ValidationEventHandle, which ignores them, so false comes only from an exception during
        /// reading, such as malformed XML.
        /// </summary>
        public bool isXmlValid(string xmlStr)
        {
            this.isParseValid = true;
            XmlTextReader xmlTextReader = null;
            XmlValidatingReader xmlValidatingReader = null;

            try
            {
                xmlTextReader = new XmlTextReader(new System.IO.StringReader(xmlStr));
                // Resolution is turned off on both readers so nothing outside the string is
                // loaded.
                xmlTextReader.XmlResolver = null;
                xmlValidatingReader = new XmlValidatingReader(xmlTextReader);
                xmlValidatingReader.XmlResolver = null;
                xmlValidatingReader.ValidationType = ValidationType.DTD;
                xmlValidatingReader.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(this.ValidationEventHandle);

                while (xmlValidatingReader.Read())
                {
                }
            }
            catch
            {
                this.isParseValid = false;
            }
            finally
            {
                if (xmlValidatingReader != null)
                    xmlValidatingReader.Close();
            }

            return this.isParseValid;
        }

        /// <summary>
        /// Receives every DTD validation event and discards it; isParseValid is not touched here.
        /// </summary>
        public void ValidationEventHandle(Object sender, System.Xml.Schema.ValidationEventArgs args)
        {
        }

        /// <summary>
        /// Only "1.0" reads MCSize.DTD, located next to this assembly by cutting the assembly's
        /// file name out of its location. The file's lines are joined with no separator and closed
        /// with " ]&gt;", and a read error returns an empty string.
        /// </summary>
        public string GetVersionDependentDTD(string version)
        {
            string filepath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            filepath = filepath.Replace("DRAVEVIO.MCSize.Project.dll", "");
            string xmlDTDPath = filepath + "\\MCSize.DTD";
            string result = "<!DOCTYPE Configuration [ ";
            switch (version)
            {
                case "1.0":
                    try
                    {
                        System.IO.StreamReader stream = System.IO.File.OpenText(xmlDTDPath);
                        string line = string.Empty;
                        line = stream.ReadLine();
                        while (line != null)
                        {
                            result = result + line;
                            line = stream.ReadLine();
                        }
                        result = result + " ]>";
                        stream.Close();
                        return result;
                    }
                    catch
                    {
                        return string.Empty;
                    }
                default:
                    return string.Empty;
            }

        }
       
        #endregion

        #region Private and protected fields


        ///<summary>
        ///member object of Configuration class.
        ///</summary>
        private Configuration config;

        /// <summary>
        /// One helper per XML element kind, created in the constructor and sharing this object's
        /// document during a load or save.
        /// </summary>
        private ProjPerUnit theUnit;
        private ProjPerUnitParam theUnitParam;
        private ProjPerUnitParamItem theUnitParamItem;
        private ProjPerUnitResultItem theUnitResultItem;
        private ProjPerResItem theResItem;
        private ProjPerResCurveItem theResCurveItem;
        
        
        #endregion

        #region ADD009170 - XML validation

        /// <summary>
        /// Result of the latest isXmlValid call, set back to true at the start of each call.
        /// </summary>
        private bool isParseValid = true;

        #endregion

        #region MOD014434 - Open Files

        /// <summary>
        /// When false, the next RestoreDimStates skips dimensioning and records a DimErrors entry.
        /// It is true after construction and after each such skip.
        /// </summary>
        private bool openStatus;

        #endregion
    }
}

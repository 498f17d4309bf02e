/*
 * Reads drawing export, import and assembling settings from an XML file in a base folder, and
 * writes edited settings back. Load parses the file into a read-only XPathDocument and picks up
 * the assembling cutting-length option. GetOptions stores the function and view names, then turns
 * the children of the matching view element into an options list. Save re-reads the working file
 * as an editable XmlDocument, replaces the cutting attribute and that view's children, and
 * rewrites the file. Save targets the view last named in GetOptions, so the order is: constructor,
 * Load, GetOptions, then Save.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using GalviDex.Base;

namespace GalviDex.Platform
{
    public class DrawingXMLConfig
    {
        public const string ConfigFileName = "WTComp.xml"; // название файла, содержащего рабочие настройки экспорта/импорта
        public const string DefaultConfigFileName = "WTComp.default.xml"; // название файла, содержащего настройки экспорта/импорта по умолчанию

        /// <summary>
        /// {0} is the function element name and {1} the view name. The first template selects the
        /// view element itself, for Save; the second selects its child elements, for GetOptions.
        /// </summary>
        public const string OptionsViewXPathTemplate = @"//{0}/view[@name='{1}']";
        public const string OptionsNodesXPathTemplate = @"//{0}/view[@name='{1}']/*";
        /// <summary>
        /// Matches option elements under assembling that carry a clength_measurement attribute.
        /// </summary>
        public const string CuttingMeasurementXPath = @"//assembling/option[@clength_measurement]";

        /// <summary>
        /// Read-only parse result of the last Load. Save does not use it and reads the file again
        /// as an XmlDocument, because an XPathDocument cannot be edited.
        /// </summary>
        private System.Xml.XPath.XPathDocument document;

        #region CurrentViewHelper
        private string WTPath { get; set; } // путь к файлу конфигурации
        public string CurrentFunctionName { get; set; } // текущее имя функции: export/import/assembling
        public string CurrentFieldName { get; set; } // текущее имя заявки (при работе с экспортом\импортом)

        /// <summary>
        /// Указывает, производится ли "импорт", или "экспорт" в данный момент
        /// </summary>
        public Boolean? IsImportSelected
        {
            // Yields true for "import" and false for "export". It yields null for "assembling",
            // for any other name, and before GetOptions has set a name.
            get
            {
                switch (CurrentFunctionName)
                {
                    case "import":
                        return true;
                    case "export":
                        return false;
                }
                return null;
            }
        }
        #endregion //CurrentViewHelper

        #region AssemblingViewOptions
        private DrawingXMLCuttingMeasurementOption CuttingMeasurementOption { get; set; } // настройка способа интерпретации длины отрезков при расстройке узлов в модуле черчения         
        public Boolean CuttingMeasurement
        { 
            // Reads through CuttingMeasurementOption, which exists only after a Load has found the
            // cutting node.
            get
            {
                return CuttingMeasurementOption.CuttingMeasurement;
            }
            set 
            {
                CuttingMeasurementOption.CuttingMeasurement = value;
            } 
        } 
        #endregion //AssemblingViewOptions

        /// <summary>
        /// Only stores the folder; no file is read until Load is called.
        /// </summary>
        public DrawingXMLConfig(String wtPath)
        {
            WTPath = wtPath;
            CurrentFunctionName = null;
            CurrentFieldName = null;
        }

        public void Load( string fileName)
        {
            try
            {
                // With XmlResolver set to null, external resources the file refers to, such as a
                // DTD, are not fetched while parsing.
                using (XmlTextReader reader = new XmlTextReader(Path.Combine(WTPath, fileName)) { XmlResolver = null })
                    document = new System.Xml.XPath.XPathDocument(reader);

                #region CuttingMeasurement
                System.Xml.XPath.XPathNodeIterator CuttingMeasurementNode = document.CreateNavigator().Select(System.Xml.XPath.XPathExpression.Compile(CuttingMeasurementXPath));
                // Only the first matching node is used. When none matches, the option from an
                // earlier Load, if there was one, is kept.
                if (CuttingMeasurementNode.MoveNext())
                    CuttingMeasurementOption = new DrawingXMLCuttingMeasurementOption(CuttingMeasurementNode.Current);
                #endregion // CuttingMeasurement
            }
            catch (Exception e)
            {
                document = null;
                // Any read or parse error clears the document and is rethrown wrapped with the
                // file name.
                throw new DrawingXMLConfigException(String.Format("An error has occured when reading XML file from '{0}'", fileName), e);
            }
        }

        /// <summary>
        /// Always reads and writes ConfigFileName, even when the options were loaded from
        /// DefaultConfigFileName. Only the cutting attribute (when a cutting option was loaded) and
        /// the children of the current view are replaced; the rest of the file is written back as read.
        /// </summary>
        public void Save(DrawingXMLConfigOptions drawingOptionsList)
        {
            using (XmlTextReader reader = new XmlTextReader(Path.Combine(WTPath, ConfigFileName)))
            {
                reader.XmlResolver = null;
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);
                // The reader is closed before the writer below opens the same path, so the file is
                // not held open while it is rewritten.
                reader.Close();

                #region CuttingMeasurement
                XmlNode CuttingMeasurementNode = doc.SelectSingleNode(CuttingMeasurementXPath);
                // Writes the option's current value into the first attribute of the matched node.
                if (CuttingMeasurementNode != null && CuttingMeasurementOption != null)
                    CuttingMeasurementNode.Attributes[0].Value = CuttingMeasurementOption.Value;
                #endregion

                // When the current view element is missing, no options are written, but the file
                // is still rewritten with the cutting change.
                XmlNode optionsViewNode = doc.SelectSingleNode(OptionsViewXPathString);
                if(optionsViewNode!=null)
                optionsViewNode.InnerXml = drawingOptionsList.ToXmlString();

                using (XmlTextWriter writer = new XmlTextWriter(Path.Combine(WTPath, ConfigFileName), Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.Indentation = 4;
                    doc.Save(writer);
                    writer.Close();
                }
            }
        }


        private string OptionsNodesXPathString
        {
            get
            {
                if (CurrentFunctionName != null)
                    return FormatViewXPath(OptionsNodesXPathTemplate);
                else
                    return null;
            }
        }
        private string OptionsViewXPathString
        {
            get
            {
                if (CurrentFunctionName != null)
                    return FormatViewXPath(OptionsViewXPathTemplate);
                else
                    return null;
            }
        }

        // An XPath literal cannot escape its quote, so a name with an apostrophe is put in double quotes.
        private string FormatViewXPath(string template)
        {
            // For function "export" and field "A'B", the template becomes
            // //export/view[@name="A'B"]. For field "Main" it stays //export/view[@name='Main'].
            return String.Format(CurrentFieldName != null && CurrentFieldName.Contains("'") ? template.Replace('\'', '"') : template, CurrentFunctionName, CurrentFieldName);
        }

        public DrawingXMLConfigOptions GetOptions(String functionName, String fieldName)
        {
            DrawingXMLConfigOptions optionsList = new DrawingXMLConfigOptions(fieldName);

            System.Xml.XPath.XPathNavigator navigator = document.CreateNavigator();
            if (navigator != null)
            {
                // The names are stored before the query runs, so a later Save writes to this same
                // view.
                CurrentFunctionName = functionName;
                CurrentFieldName = fieldName;

                System.Xml.XPath.XPathNodeIterator mainNode = navigator.Select(System.Xml.XPath.XPathExpression.Compile(OptionsNodesXPathString));

                if (mainNode.Count > 0)
                {
                    while (mainNode.MoveNext())
                    {
                        // A layermapping element gives one layer option per layer child, an
                        // optimize element may give several options, and any other child becomes
                        // one option.
                        if (mainNode.Current.Name == "layermapping")
                        {
                            // Only layer children in the same namespace as the layermapping
                            // element are taken.
                            XPathNodeIterator nestedNode = mainNode.Current.SelectChildren("layer", mainNode.Current.NamespaceURI);
                            LoadLayerOptions(optionsList, nestedNode);
                        }
                        else if (mainNode.Current.Name == "optimize")
                            optionsList.AddRange(new DrawingXMLConfigOptimizeOption().GetOptionsFromXMLNode(mainNode.Current));
                        else
                            optionsList.Add(new DrawingXMLConfigOption(mainNode.Current));
                    }
                }
            }
            // Marks the list when the file held no options for this view.
            optionsList.IsInitiallyEmpty = (optionsList.Count == 0);
            return optionsList;
        }

        private void LoadLayerOptions(DrawingXMLConfigOptions optionsList, XPathNodeIterator nodes)
        {
            while (nodes.MoveNext())
            {
                optionsList.Add(new DrawingXMLConfigLayerOption(nodes.Current));
            }
        }
    }
}

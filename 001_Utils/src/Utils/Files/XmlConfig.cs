/*
 * Keeps string settings as child elements of an XML file's root element, and a second kind of
 * entry described by attributes on those children. The generic class can write a whole T object
 * with XmlSerializer, but every read or edit loads the file through Load and flattens the root's
 * children into a name-to-text dictionary with findChild. Writes then change or append elements
 * with AddOrChange and save the whole document back. When the file is missing, Load first writes a
 * default Configs object, so the reads that follow find a root. The non-generic XmlConfig reads
 * and edits children that carry Name, DisplayName and WebRoot attributes as TrinaryValue entries.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;

namespace Utils.Files
{
    public class XmlConfig<T>
    {
        /// <summary>
        /// 写配置，将配置放入XML文档
        /// </summary>
        /// <param name="fileName_pathAndFileName"></param>
        /// <param name="setting"></param>
        public static void SetConfig(string fileName_pathAndFileName, T setting)
        {
            var ser = new XmlSerializer(typeof(T));
            // StreamWriter replaces any existing file at the path; the finally block closes it
            // even when Serialize throws, so the file is released but may be left partly written.
            TextWriter writer = new StreamWriter(fileName_pathAndFileName);
            try
            {
                ser.Serialize(writer, setting);
            }
            finally
            {
                writer.Close();
            }
        }

        /// <summary>
        /// 得到配置
        /// </summary>
        /// <param name="fileName_pathAndFileName"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetAllConfigs(string fileName_pathAndFileName)
        {
            XmlDocument xmlDoc = Load(fileName_pathAndFileName);
            return GetAllConfigs(xmlDoc);
        }

        /// <summary>
        /// 得到配置
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetAllConfigs(XmlDocument xmlDoc)
        {
            System.Xml.XmlNode rootNode = xmlDoc.ChildNodes[1];//第0个是xml版本及编码，第1个是跟结点
            // Passing true keeps empty elements, so <Port/> gives "Port" mapped to "". A key that
            // exists without a value is still reported, and AddOrChange then edits that element
            // instead of appending a second one.
            return findChild(rootNode, true);
        }

        public static void AddConfig(string fileName_pathAndFileName, string name, string value)
        {
            var xmlDoc = Load(fileName_pathAndFileName);

            // The dictionary comes from the same document that is saved afterwards, so editing or
            // appending is decided against the file's current contents.
            var configs = GetAllConfigs(xmlDoc);
            AddOrChange(xmlDoc, configs, name, value);
            xmlDoc.Save(fileName_pathAndFileName);
        }
        public static void AddConfig(string fileName_pathAndFileName, Dictionary<string, string> configs)
        {
            var xmlDoc = Load(fileName_pathAndFileName);

            // all is read once and not refreshed in the loop; keys in configs are unique, so no
            // name is appended twice in one call.
            var all = GetAllConfigs(xmlDoc);
            foreach (var s in configs)
            {
                AddOrChange(xmlDoc, all, s.Key, s.Value);
            }
            xmlDoc.Save(fileName_pathAndFileName);
        }



        /// <summary>
        /// 得到配置
        /// </summary>
        /// <param name="fileName_pathAndFileName"></param>
        /// <param name="name"></param>
        /// <returns>如果这项不存在，要返回空</returns>
        public static string GetConfig(string fileName_pathAndFileName, string name)
        {
            var configs = XmlConfig<T>.GetAllConfigs(fileName_pathAndFileName);
            // An empty element returns "", not null; only a name with no element at all gives
            // null.
            if (configs.Keys.Contains(name))
                return configs[name];
            else
                return null;
        }
        /// <summary>
        /// 得到配置
        /// </summary>
        /// <param name="fileName_pathAndFileName"></param>
        /// <param name="name"></param>
        /// <param name="values"></param>
        public static void GetConfig(string fileName_pathAndFileName, string name, out string[] values)
        {
            var temp = GetConfig(fileName_pathAndFileName, name);
            // Split keeps empty parts: "a,,b" yields ["a","","b"]. An empty or missing value
            // yields an empty array rather than an array holding one empty string.
            if (!string.IsNullOrEmpty(temp))
                values = temp.Split(',');
            else
                values = new string[] { };
        }

        #region  protected

        /// <summary>
        /// 解析xml配置文件
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="includeEmpty">是否包含空的结点</param>
        /// <returns></returns>
        static Dictionary<string, string> findChild(System.Xml.XmlNode rootNode, bool includeEmpty)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            var currentChildren = rootNode.ChildNodes;
            if (currentChildren == null || currentChildren.Count == 0)
                return result;

            foreach (System.Xml.XmlNode child in currentChildren)//结点类型：Element CDATA Comment DocumentType
            {
                if (child.HasChildNodes && child.ChildNodes.Count > 0)//有子结点时，应该只有1个子结点，因为是String类型，不会有其他类型
                {
                    // Only a single text node counts as a value: <Port>80</Port> gives "Port"
                    // mapped to "80". A nested element such as <A><B>1</B></A>, or a CDATA value,
                    // fails this test and throws ApplicationException, which aborts the whole
                    // read.
                    if (child.ChildNodes.Count == 1 && child.FirstChild.NodeType == System.Xml.XmlNodeType.Text)
                    {
                        // Dictionary.Add throws ArgumentException when two root children share a
                        // name, so a file with duplicate keys cannot be read through this class.
                        result.Add(child.Name, child.InnerText);
                    }
                    else
                    {
                        throw new ApplicationException("配置不正确");
                    }
                }
                else
                {//无子结点时，子结点的innertext是空的，这里的代码写死是为了，记录一个空的配置记录，防止配置结点不全
                    if (includeEmpty)
                        result.Add(child.Name, child.InnerText);
                }
            }
            return result;
        }


        /// <summary>
        /// load xml 文档
        /// </summary>
        /// <param name="fileName_pathAndFileName"></param>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        protected static bool Load(string fileName_pathAndFileName, out XmlDocument xmlDoc)
        {
            xmlDoc = new XmlDocument();
            // With no resolver, external resources the document refers to, such as a DTD, are not
            // fetched while loading.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(fileName_pathAndFileName);
            }
            catch (System.IO.FileNotFoundException)
            {
                return false;
            }
            return true;
        }
        protected static XmlDocument Load(string fileName_pathAndFileName)
        {
            XmlDocument xmlDoc;
            if (!Load(fileName_pathAndFileName, out xmlDoc))
            {
                // The seed file is written from default(Configs) whatever T is, and then loaded
                // again.
                XmlConfig<Configs>.SetConfig(fileName_pathAndFileName, default(Configs));
                XmlConfig<T>.Load(fileName_pathAndFileName, out xmlDoc);
            }
            return xmlDoc;
        }

        static void AddOrChange(System.Xml.XmlDocument xmlDoc, Dictionary<string, string> configs, string name, string value)
        {
            // Membership comes from the caller's dictionary, not from a fresh scan. The loop edits
            // the first root child with that name and returns; if none matches, control falls
            // through to appending.
            if (configs.Keys.Contains(name))
            {
                var c = xmlDoc.ChildNodes[1].ChildNodes;
                foreach (System.Xml.XmlNode xmlNode in c)
                {
                    if (xmlNode.Name == name)
                    {
                        xmlNode.InnerText = value;
                        return;
                    }
                }
            }


            var root = xmlDoc.ChildNodes[1];
            // CreateElement throws XmlException for a name that is not a valid XML name, such as
            // one containing a space; Save runs only after this returns, so the file is then left
            // unchanged.
            var element = xmlDoc.CreateElement(name);
            element.InnerText = value;
            root.AppendChild(element);
        }
        #endregion
    }

    /// <summary>
    /// Fixes T to Configs, so the inherited element-style members are available next to the
    /// attribute-style members below.
    /// </summary>
    public class XmlConfig : XmlConfig<Configs>
    {
        /// <summary>
        /// 得到xml文件中的系统配置
        /// </summary>
        public static Dictionary<string, TrinaryValue> GetAllSystemConfigs(string fileName_pathAndFileName)
        {
            System.Xml.XmlDocument xmlDoc;
            return GetAllSystemConfigs(fileName_pathAndFileName, out xmlDoc);
        }

        /// <summary>
        /// 得到xml文件中的系统配置
        /// </summary>
        static Dictionary<string, TrinaryValue> GetAllSystemConfigs(string fileName_pathAndFileName, out System.Xml.XmlDocument xmlDoc)
        {
            Dictionary<string, TrinaryValue> result = new Dictionary<string, TrinaryValue>();

            // This overload returns false on a missing file, so no file is created: the result is
            // empty and xmlDoc is an empty, unloaded document.
            if (Load(fileName_pathAndFileName, out xmlDoc))
            {
                var currentChildren = xmlDoc.ChildNodes[1].ChildNodes;
                if (currentChildren == null || currentChildren.Count == 0)
                    return new Dictionary<string, TrinaryValue>();

                foreach (System.Xml.XmlNode child in currentChildren)//结点类型：Element CDATA Comment DocumentType
                {
                    if (child.Attributes != null && child.Attributes.Count > 0)
                    {
                        TrinaryValue tv = new TrinaryValue();
                        // Children without attributes, such as plain value elements, were skipped
                        // above. Any attribute other than Name, DisplayName and WebRoot is
                        // ignored, and WebRoot fills Value: Name="a" DisplayName="A" WebRoot="/a"
                        // gives key "a" mapped to {a, A, /a}.
                        foreach (System.Xml.XmlAttribute one in child.Attributes)
                        {
                            switch (one.Name)
                            {
                                case "Name":
                                    tv.Key = one.Value;
                                    break;
                                case "DisplayName":
                                    tv.DisplayName = one.Value;
                                    break;
                                case "WebRoot":
                                    tv.Value = one.Value;
                                    break;
                            }
                        }
                        // Entries without a non-empty Name are dropped; two children with the same
                        // Name make Add throw ArgumentException.
                        if (!string.IsNullOrEmpty(tv.Key))
                            result.Add(tv.Key, tv);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 修改配置时只能修改value，修改后写文件
        /// </summary>
        /// <param name="fileName_pathAndFileName"></param>
        /// <param name="attributeValue"></param>
        public static void AddConfig(string fileName_pathAndFileName, TrinaryValue attributeValue)
        {
            System.Xml.XmlDocument xmlDoc;
            var all = GetAllSystemConfigs(fileName_pathAndFileName, out xmlDoc);

            // Only existing entries can be edited: a missing file or an unknown Name throws here,
            // before anything is saved.
            if (!all.Keys.Contains(attributeValue.Key))
                throw new ApplicationException("错误！\n要修改的项不存在！\n这个错误不应出现");

            bool isChanged = false;
            // Only the first child whose Name attribute matches is changed. isChanged ends the
            // outer loop after that node, while the inner loop still finishes that node's
            // attributes.
            foreach (System.Xml.XmlNode xmlNode in xmlDoc.ChildNodes[1].ChildNodes)
            {
                if (isChanged)
                    break;

                foreach (System.Xml.XmlAttribute xmlAttributes in xmlNode.Attributes)
                {
                    if (xmlAttributes.Name == "Name" && xmlAttributes.Value == attributeValue.Key)
                    {
                        ChangeAttribute(xmlNode, attributeValue);
                        isChanged = true;
                    }
                }
            }
            xmlDoc.Save(fileName_pathAndFileName);
        }
        /// <summary>
        /// Copies DisplayName and Value into the DisplayName and WebRoot attributes. The Name
        /// attribute is never rewritten, and an attribute the node lacks is not added.
        /// </summary>
        static void ChangeAttribute(System.Xml.XmlNode node, TrinaryValue attributeValue)
        {
            foreach (System.Xml.XmlAttribute one in node.Attributes)
            {
                switch (one.Name)
                {
                    case "DisplayName":
                        one.Value = attributeValue.DisplayName;
                        break;
                    case "WebRoot":
                        one.Value = attributeValue.Value;
                        break;
                }
            }
        }
    }
}

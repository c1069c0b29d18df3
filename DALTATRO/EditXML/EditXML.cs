/*
 * Adds or removes one fixed Item entry under ICXmlSourceTree/SearchLocations in an XML file named
 * on the command line, then writes the document back to that same file. Main loads the file, picks
 * the add or erase method from the second argument, and saves. Both edits find the entry by its ID
 * attribute.
 */
using System;
using System.Xml;
using System.IO;

namespace DALTATRO
{

    public class EditXML
    {
        /// <summary>
        /// Builds an Item with Name, Url, Group and Description children in that order and appends
        /// it as the last child of SearchLocations. Repeated Add runs leave a single entry.
        /// </summary>
        public void AddDALTATROElement(XmlDocument doc)
        {
            XmlNode root = doc.SelectSingleNode("ICXmlSourceTree/SearchLocations");
            XmlNodeList NodeList = doc.SelectNodes("ICXmlSourceTree/SearchLocations/Item[@ID='131468']");
            
            // A count of 0 means no Item with this ID exists yet; one or more skips creation.
            if (NodeList.Count < 1)
            { 
                XmlElement item = doc.CreateElement("Item");
                item.SetAttribute("DisplayNum", "5");
                item.SetAttribute("Enabled", "true");
                item.SetAttribute("ID", "131468");

                XmlElement name = doc.CreateElement("Name");
                name.SetAttribute("xlate", "true");
                name.SetAttribute("UID", "13146801");
                name.InnerText = "Inventor Mold Help";

                XmlElement url = doc.CreateElement("Url");
                url.SetAttribute("xlate", "true");
                url.SetAttribute("UID", "13146804");
                url.InnerText = "Help\\MoldDesign.chm";


                XmlElement group = doc.CreateElement("Group");
                group.SetAttribute("xlate", "true");
                group.SetAttribute("UID", "13146803");

                group.InnerText="Autodesk Inventor Help";


                XmlElement des = doc.CreateElement("Description");
                des.SetAttribute("xlate", "true");
                des.SetAttribute("UID", "13146802");

                des.InnerText ="Autodesk Inventor Mold Help";

                item.AppendChild(name);
                item.AppendChild(url);
                item.AppendChild(group);
                item.AppendChild(des);
                // If the document has no SearchLocations node, root is null and this throws; Main
                // reports the error and does not save.
                root.AppendChild(item);
            }
        }

        /// <summary>
        /// Removes only the first Item with the matching ID. If there is none, node is null and
        /// RemoveChild throws; Main prints the message and the file is not saved.
        /// </summary>
        public void EraseDALTATROElement(XmlDocument doc)
        {
          XmlNode root = doc.SelectSingleNode("ICXmlSourceTree/SearchLocations");
          XmlNode node = doc.SelectSingleNode("ICXmlSourceTree/SearchLocations/Item[@ID='131468']");
          root.RemoveChild(node);
      }

        public void printDOC(XmlDocument doc)
        {
            XmlNodeList NodeList = doc.GetElementsByTagName("*");
            for (int i = 0; i < NodeList.Count; i++)
            {
                XmlElement xe = (XmlElement)NodeList.Item(i);
                // Prints only the first child's value: text for a leading text node, empty for a
                // leading element.
                Console.WriteLine(xe.Name + ":" + (xe.ChildNodes.Count > 0 ? xe.ChildNodes[0].Value : ""));
            }
        }

        public static void Main(String[] args) 
        {
            try 
            {
                string filename = "";
                string action = "";
               
                // Expects exactly two arguments: the file path, then Add or Erase
                // (case-sensitive).
                if (args.Length != 2)
                { 
                    Console.WriteLine("Please input the file name and action");
                    return;
                }

                filename = args[0];
                action = args[1];
                XmlDocument doc = new XmlDocument();
                // A null resolver keeps the load from fetching external DTDs or entities.
                doc.XmlResolver = null;
                System.Xml.XmlTextReader srd=new System.Xml.XmlTextReader(filename);   
                doc.Load(filename);

                EditXML app=new EditXML();

                if (action == "Add")
                {
                    app.AddDALTATROElement(doc);
                }
                else if (action == "Erase")
                {
                    app.EraseDALTATROElement(doc);
                }
                srd.Close();
                // Runs for any action, even an unrecognised one, rewriting the file with the
                // loaded content.
                doc.Save(filename);
            }
            catch (XmlException xe) 
            {
                Console.WriteLine (xe.Message);
            }
            catch (IOException ioe) 
            {
                Console.WriteLine (ioe.Message);
            }
            catch (Exception e) 
            {
                // Save is the last statement in the try block, so an error raised before it leaves
                // the file unwritten.
                Console.WriteLine (e.Message);
            }
            return;
        }
    }
}

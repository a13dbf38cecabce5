/*
 * Pulls text out of an XML TextAsset by element name, either as raw strings or as rows of floats
 * split on a separator. Both methods scan the whole document forward once and collect the matching
 * elements in document order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace MyTextManager
{
    public class MyXmlManager : MonoBehaviour {


        public MyXmlManager()
        {

        }
        
        
        public static string[] GetTextByElement( string xmlElement, TextAsset xmlSource)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(xmlSource.text));
            // With no resolver set, the reader does not fetch external resources the document
            // refers to.
            reader.XmlResolver = null;
            List<string> list = new List<string>();
            
            while (reader.Read())
            {
                if (reader.IsStartElement(xmlElement))
                {
                    reader.ReadStartElement(xmlElement);
                    
                    // ReadString returns the element's text content, giving one string per
                    // matching element.
                    list.Add(reader.ReadString());
                    
                    reader.ReadEndElement();
                }
            }
            
            return list.ToArray();
        }
        
        /// <summary>
        /// Produces one float array per matching element. Characters collect until the separator,
        /// and only then is the text parsed, so a value with no separator after it is dropped:
        /// "1,2,3," gives {1,2,3}, while "1,2,3" gives {1,2}. Each character is compared as a
        /// one-character string, so a longer devider never matches and every row comes out empty.
        /// Empty text between two separators makes float.Parse throw, and decimal marks follow the
        /// current culture.
        /// </summary>
        public static float[][] GetFloatsFromString( string xmlElement, string devider, TextAsset xmlSource)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(xmlSource.text));
            reader.XmlResolver = null;
            List<List<float>> list = new List<List<float>>();
            
            while (reader.Read())
            {
                if (reader.IsStartElement(xmlElement))
                {
                    list.Add(new List<float>());
                    reader.ReadStartElement(xmlElement);
                    
                    string target = string.Empty;

                    string readString = reader.ReadString();
                    
                    foreach( char i in readString)
                    {
                        if( i.ToString() == devider)
                        {
                            list[list.Count-1].Add( float.Parse(target));
                            target = string.Empty;
                        }else
                        {
                                target += i;
                        }

                    }
                    
                    
                    reader.ReadEndElement();
                }
            }
            
            float[][] result = new float[list.Count][];
            
            for( int a = 0; a < result.Length; a++)
            {
                result[a] = list[a].ToArray();
            }
            
            return result;
        }
    }
}

/*
 * Reports the result of a discovery import. The source bag carries the profile id and the
 * discovery-to-Orion node id map. The map is flattened into two index-aligned arrays, serialized
 * with DataContractSerializer, and stored as a Base64 string of the XML. The indication bag and
 * type string come from IndicationHelper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using ValteMex.InformationService.Contract2;
using ValteMex.Orion.Core.Common.Indications;
using PropertyBag = ValteMex.InformationService.Contract2.PropertyBag;
namespace ValteMex.VIM.Common.Notification
{
    public class DiscoveryImportVimIndication : IIndication
    {
        int profileID;
        IndicationType indicationType;
        /// <summary>
        /// Maps each discovery node id to its Orion node id. GetSourceInstanceProperties reads its
        /// Count with no null check.
        /// </summary>
        private Dictionary<int, int> OrionNodeIDs;

        public PropertyBag GetIndicationProperties()
        {
            // This bag comes wholly from the helper and uses none of this instance's fields.
            return IndicationHelper.GetIndicationProperties();
        }

        public DiscoveryImportVimIndication(IndicationType indicationType, int profileID, Dictionary<int, int> mapDiscoveryNodeToOrionNode)
        {
            this.indicationType = indicationType;
            this.profileID = profileID;            
            this.OrionNodeIDs = mapDiscoveryNodeToOrionNode;
        }

        /// <summary>
        /// A data contract wrapper, because the dictionary is sent as two parallel arrays rather
        /// than serialized directly.
        /// </summary>
        [Serializable]
        [DataContract(Name = "MyDictionary", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
        public  class MyDictionary
        {
            [DataMember]
            public int[] DiscoveryNodes { get; set; }

            [DataMember]
            public int[] OrionNodes { get; set; }
        }


        public PropertyBag GetSourceInstanceProperties()
        {
            PropertyBag p = new PropertyBag();

            p.Add("VimImportProfileID", this.profileID);

            // create a MyDictionary object and add it. The Dictionary is converted into an XML.
            int numItems = this.OrionNodeIDs.Count;
            // Both arrays are sized to the map count, so one counter fills them in step.
            int[] IDs1 = new int[numItems];
            int[] IDs2 = new int[numItems];
            int counter = 0;
            // Key and value go to the same index. For example, {10→200, 11→201} gives
            // DiscoveryNodes [10, 11] and OrionNodes [200, 201], in whatever order the dictionary
            // enumerates, with pairs still aligned.
            foreach (KeyValuePair<int, int> kvp in OrionNodeIDs)
            {
                IDs1[counter] = kvp.Key;
                IDs2[counter++] = kvp.Value;
            }

            MyDictionary m = new MyDictionary { DiscoveryNodes = IDs1, OrionNodes = IDs2 };

            using (Stream s = new MemoryStream())
            {
                var ser = new DataContractSerializer(typeof(MyDictionary) );
                ser.WriteObject(s, m);
                // The stream is rewound after writing; without this, the reader would start at the
                // end and read nothing.
                s.Position = 0;

                using (var sr = new StreamReader(s))
                {
                    // The XML text is encoded as ASCII bytes, then as Base64, before it goes into
                    // the bag as VimItems.
                    string xmlString =
                        System.Convert.ToBase64String(Encoding.ASCII.GetBytes(sr.ReadToEnd()));
                    p.Add("VimItems", xmlString);
                }
            }


            return p;
        }

        public string IndicationType
        {
            // The stored enum is converted to its indication type string by the helper each time
            // this is read.
            get { return IndicationHelper.GetIndicationType(indicationType); }
        }
    
    }
}

/*
 * Hashtable from letter to OtehonModel, filled from XML and queried for entries. Load groups every
 * entry element by its alpha attribute; the lookups return null for an unknown letter.
 */
using System.Collections;
using UnityEngine;
using System.Xml;
using Generic = System.Collections.Generic;
using System;
using System.Linq;

namespace Stem
{
    public class OtehonModels : Hashtable
    {
        public OtehonModels()
            : base()
        {
        }

        public void Load(string xml)
        {
            XmlDocument dom = new XmlDocument();
            dom.LoadXml(xml);
            XmlNodeList entries = dom.GetElementsByTagName("entry");
            foreach (XmlNode node in entries)
            {
                string alpha = node.Attributes["alpha"].Value;
                // The Hashtable indexer gives null for a missing key, which creates the model. A
                // second Load appends to existing models rather than replacing them.
                OtehonModel model = this[alpha] as OtehonModel;
                if (model == null)
                {
                    this[alpha] = model = new OtehonModel(alpha);
                }
                model.Load(node);
            }
        }

        public ArrayList GetEntries(string alpha, int kakusu = 0, int judge = -1)
        {
            if (!ContainsKey(alpha))
            {
                return null;
            }
            OtehonModel model = this[alpha] as OtehonModel;
            ArrayList entries;
            // JUDGE.NONE entries are always left out. A kakusu above 0 keeps only that stroke
            // count, and a judge of 0 or more keeps only that value; GetEntries("a", 2) returns
            // the two-stroke entries of "a".
            if (kakusu <= 0 && judge < 0)
            {
                entries = new ArrayList();
                foreach (OtehonEntry entry in model.entries)
                {
                    if (entry.judge == OtehonEntry.JUDGE.NONE)
                    {
                        continue;
                    }
                    entries.Add(entry);
                }
            }
            else {
                entries = new ArrayList();
                foreach (OtehonEntry entry in model.entries)
                {
                    if (entry.judge == OtehonEntry.JUDGE.NONE)
                    {
                        continue;
                    }
                    if (kakusu > 0 && kakusu != entry.kakusu)
                    {
                        continue;
                    }
                    if (judge >= 0 && judge != (int)entry.judge)
                    {
                        continue;
                    }
                    entries.Add(entry);
                }
            }
            return entries;
        }

        public OtehonEntry GetEntry(string alpha, int index)
        {
            if (!ContainsKey(alpha))
            {
                return null;
            }
            OtehonModel model = this[alpha] as OtehonModel;
            // Counts all entries, including JUDGE.NONE ones, and gives null past the end.
            if (model.entries.Count < index + 1)
            {
                return null;
            }
            return model.entries[index] as OtehonEntry;
        }
    }
}

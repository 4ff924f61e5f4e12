/*
 * Holds every model entry loaded for one letter; Load appends one entry per XML node, in the order
 * the nodes arrive.
 */
using System.Collections;
using UnityEngine;
using System.Xml;
using Generic = System.Collections.Generic;

namespace Stem
{
    public class OtehonModel
    {
        public string alpha { get; private set; }

        public ArrayList entries { get; private set; }

        public OtehonModel(string alpha)
        {
            this.alpha = alpha;
            this.entries = new ArrayList();
        }

        public void Load(XmlNode node)
        {
            entries.Add(OtehonEntry.Load(node));
        }
    }
}

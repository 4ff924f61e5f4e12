/*
 * A model point: a Point plus a curve flag that tells DivideSegment whether the segment to the
 * next point is straight or a quarter ellipse of type 1 or 2. Load parses x, y, state and curve as
 * integer XML attributes.
 */
using UnityEngine;
using Generic = System.Collections.Generic;
using System;
using System.Xml;

namespace Stem
{
    public class OtehonPoint : Point
    {
        public enum CURVE
        {
            NONE,
            TYPE1,
            TYPE2,
        }

        public CURVE curve { get; private set; }

        public OtehonPoint(float x, float y, Point.STATE state, CURVE curve)
            : base(x, y, state)
        {
            this.curve = curve;
        }

        public static OtehonPoint Clone(OtehonPoint src)
        {
            return new OtehonPoint(src.x, src.y, src.state, src.curve);
        }

        public static OtehonPoint Load(XmlNode node)
        {
            return new OtehonPoint(
                Int32.Parse(node.Attributes["x"].Value),
                Int32.Parse(node.Attributes["y"].Value),
                (STATE)(Int32.Parse(node.Attributes["state"].Value)),
                (CURVE)(Int32.Parse(node.Attributes["curve"].Value))
            );
        }
    }
}

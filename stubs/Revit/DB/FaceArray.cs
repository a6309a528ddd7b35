// Stand-in for Autodesk.Revit.DB.FaceArray: the faces of a Solid.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FaceArray : IEnumerable
    {
        private readonly List<Face> faces = new List<Face>();

        public int Size { get { return faces.Count; } }
        public Face this[int index] { get { return faces[index]; } }
        public void Append(Face face) { faces.Add(face); }
        public IEnumerator GetEnumerator() { return faces.GetEnumerator(); }
    }
}

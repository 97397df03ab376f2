// Stand-in for the Unity editor's AssetDatabase: an asset is written under the project folder (the
// parent of Application.dataPath) in the plainest text form.
using System.Globalization;
using System.IO;
using UnityEngine;

namespace UnityEditor
{
	public static class AssetDatabase
	{
		// A mesh: one line a vertex ("v x y z"), then one a triangle ("t a b c").
		public static void CreateAsset(Object asset, string path)
		{
			Mesh mesh = (Mesh)asset;
			string file = Path.Combine(Path.GetDirectoryName(Application.dataPath), path);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			using (StreamWriter w = new StreamWriter(file))
			{
				foreach (Vector3 v in mesh.vertices)
					w.WriteLine(string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}", v.x, v.y, v.z));
				for (int i = 0; i + 2 < mesh.triangles.Length; i += 3)
					w.WriteLine("t " + mesh.triangles[i] + " " + mesh.triangles[i + 1] + " " + mesh.triangles[i + 2]);
			}
		}
	}
}

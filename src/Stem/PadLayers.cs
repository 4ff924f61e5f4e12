/*
 * Manages child quads named layer1, layer2 and so on, each with a MeshRenderer, for loading
 * textures by index, tinting and ordering. Renderers is built lazily from those names, so every
 * child must follow the pattern. SortingOrder gives consecutive orders to the layers and puts
 * CurrentLayer on top. Textures on the layers are destroyed by KillTexture, which runs on disable
 * and destroy. TintColors remembers each layer's color so a later texture load reapplies it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stem
{

	public class PadLayers : MonoBehaviour
	{

		public bool Visible {
			get { return _Visible; }
			set {
				_Visible = value;
				// Activates or deactivates the children themselves, not just their renderers.
				for ( int ii = 0, len=transform.childCount; ii < len; ii++ )
				{
					transform.GetChild(ii).gameObject.SetActive(value);
				}
			}
		}

		int _SortingOrder = 0;
		public int SortingOrder {
			get { return _SortingOrder; }
			set {
				_SortingOrder = value;
				// Example: three layers, order 5, CurrentLayer 0 gives layer2 5, layer3 6 and
				// layer1 7; with -1 they get 5, 6 and 7 in order.
				int order = value;
				for ( int ii = 0 ; ii < Renderers.Length ; ii++ )
				{
					if ( ii != CurrentLayer )
					{
						Renderers[ii].sortingOrder = order;
						order++;
					}
				}
				if (CurrentLayer>=0 && CurrentLayer<Renderers.Length)
				{
					Renderers[CurrentLayer].sortingOrder = order;
				}
			}
		}

		int _CurrentLayer=-1;
		public int CurrentLayer {
			get { return _CurrentLayer; }
			// Reassigning SortingOrder reapplies the ordering with the new top layer.
			set { _CurrentLayer = value; SortingOrder = SortingOrder; }
		}

		MeshRenderer[] _Renderers = null;
		MeshRenderer[] Renderers {
			get {
				if (_Renderers==null)
				{
					int len = transform.childCount;
					_Renderers = new MeshRenderer[len];
					for ( int ii = 0 ; ii < len ; ii++) {
						// Index ii maps to the child named layer plus ii+1, not to the child at
						// position ii.
						_Renderers[ii] = transform.Find("layer"+(ii+1)).GetComponent<MeshRenderer>();
					}
				}
				return _Renderers;
			}
			set {
				_Renderers = value;
			}
		}

		Color[] TintColors = null;

		bool _Visible = true;

		//----------
		void Awake()
		{
			// Builds Renderers as a side effect, gives every layer a white tint, and applies order
			// 0.
			int len = transform.childCount;
			TintColors = new Color[len];
			for ( int ii = 0 ; ii < len ; ii++) {
				TintColors[ii] = Color.white;
				Renderers[ii].material.name = transform.GetChild(ii).name;
			}
			SortingOrder = 0;
		}

		//----------
		void OnDestroy()
		{
			KillTexture();
			Renderers = null;
			TintColors = null;
		}

		//----------
		void OnDisable()
		{
			KillTexture();
		}
		
		//----------
		public void LoadTexture(int index, Texture2D tex)
		{
			// Only the upper bound is checked, so callers must pass a non-negative index.
			if (index>=Renderers.Length) { return; }
			MeshRenderer rr = Renderers[index];
			rr.material.mainTexture = tex;
			rr.material.SetColor("_Color", TintColors[index]);
			rr.material.name = tex.name;
			rr.transform.localScale = new Vector3(tex.width, tex.height, 1);
		}

		//----------
		public void LoadTextureAsync(int index, string path)
		{
			if (index>=Renderers.Length) { return; }
			StartCoroutine( LoadTexture(index, path) );
		}

		//----------
		IEnumerator LoadTexture(int index, string path)
		{
			path = "file://" + Application.streamingAssetsPath + "/" + path;
			string[] pp = path.Split('/');
			string[] tt = pp[pp.Length-1].Split('.');
			string name = string.Join(".", tt, 0, tt.Length-1);
			Texture2D tex = null;

			using (WWW www = new WWW(path))
			{
				yield return www;
				tex = www.texture;
				tex.name = name;
				tex.filterMode = FilterMode.Bilinear;
				tex.wrapMode = TextureWrapMode.Clamp;
			}
			LoadTexture(index, tex);
		}

		//----------
		public void LoadTexturesAsync(string[] paths)
		{
			StartCoroutine( LoadTextures(paths) );
		}

		//----------
		IEnumerator LoadTextures(string[] paths)
		{
	int ii = 0;
	while ( ii < paths.Length )
	{
		// Paths beyond the layer count are ignored; files load one after another, each into the
		// layer with the same index.
		if (ii >= Renderers.Length) { break; }
		string path = "file://" + Application.streamingAssetsPath + "/" + paths[ii];
		string[] pp = path.Split('/');
		string[] tt = pp[pp.Length-1].Split('.');
		string name = string.Join(".", tt, 0, tt.Length-1);
		Texture2D tex = null;

		using (WWW www = new WWW(path))
		{
			yield return www;
			tex = www.texture;
			tex.name = name;
			tex.filterMode = FilterMode.Bilinear;
			tex.wrapMode = TextureWrapMode.Clamp;
		}
		LoadTexture(ii, tex);
		ii++;
	}
		}

		//----------
		public void KillTexture()
		{
			foreach (MeshRenderer rr in Renderers)
			{
				// Resets the scale and destroys any Texture2D on each layer's material, whoever
				// loaded it.
				rr.transform.localScale = Vector3.one;
				Material mtx = rr.material;
				if (mtx.mainTexture as Texture2D != null) {
					Texture2D tex = mtx.mainTexture as Texture2D;
					mtx.mainTexture = null;
					DestroyImmediate(tex);
				}
			}
		}

		//----------
		public void SetColor(int index, Color color)
		{
			if (index>=Renderers.Length) { return; }
			TintColors[index] = color;
			// The color is also stored so a later texture load reapplies it.
			Renderers[index].material.SetColor("_Color", color);
		}

		//----------
		public void ShowLayer(int index )
		{
			if (index>=Renderers.Length) { return; }
			// Show and hide toggle only the renderer, while Visible deactivates the whole child.
			Renderers[index].enabled = true;
		}

		//----------
		public void HideLayer(int index )
		{
			if (index>=Renderers.Length) { return; }
			Renderers[index].enabled = false;
		}

	}
}

/*
 * Loads a fixed .x model from the models directory and draws it lit by two white directional
 * lights. Nothing happens at construction; assigning Device runs InitializeXMesh, which sets the
 * ambient light and the lights, loads the mesh, adds normals if they are missing, and builds the
 * material and texture arrays once. Render turns lighting on, draws each subset with its own
 * material and texture, and turns lighting off again, so Device must be set before Render is
 * called.
 */
using System;
using System.IO;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using DX = Microsoft.DirectX.Direct3D;
using com.taldaza.Common;
using com.taldaza.Wizard;


namespace com.taldaza.Drawing
{
	/// <summary>
	/// Summary description for XMesh.
	/// </summary>
	public class XMesh : IRenderObject
	{
		private Device device;
		
		// mesh, materials and textures
		private	Material[]	meshMaterials;
		private	Texture[]	meshTextures;
		private	Mesh		mesh = null;
		private	ExtendedMaterial[]	materials = null;

		public XMesh()
		{
		}
		
		private	void InitializeXMesh()
		{
			device.RenderState.Ambient = System.Drawing.Color.Gray;

			// Turn on two directional lights that point down, towards and away from us
			AddDirectionalLight(0, new Vector3(0.0f,-0.5f, 1.0f));
			// One light points into the screen and one out of it, both tilted downward.
			AddDirectionalLight(1, new Vector3(0.0f,-0.5f, -1.0f));


			string homeDir = Global.FileManager.GetFullPath(UriBase.Models);

			// load the mesh from a file
			string modelPath = homeDir + "\\man-full-dressed.x";

			// Changing the working directory lets relative texture file names in the model,
			// checked by File.Exists and FromFile below, resolve against the models folder.
			System.IO.Directory.SetCurrentDirectory(homeDir);
			mesh = Mesh.FromFile(modelPath, MeshFlags.Managed, device, out materials);

			// Lighting needs vertex normals, so a mesh without them is cloned with a normal
			// component added and normals are computed.
			if( 0 == (mesh.VertexFormat & VertexFormats.Normal) )
			{
				// If mesh doesn't include normals, compute the normals, inorder to light properly
				Mesh tempMesh  = mesh.Clone(MeshFlags.Managed, mesh.VertexFormat | VertexFormats.Normal, device);
				tempMesh.ComputeNormals();
				// The clone replaces the original mesh, which is disposed.
				mesh.Dispose();
				mesh = tempMesh;
			}

			// first time around, create textures and materials (instead of doing
			// it every frame)
			if(meshTextures == null)
			{
				meshTextures = new Microsoft.DirectX.Direct3D.Texture[materials.Length];
				meshMaterials = new Microsoft.DirectX.Direct3D.Material[materials.Length];

				for (int i=0; i<materials.Length; i++)
				{
					meshMaterials[i] = materials[i].Material3D;
					// Setting ambient equal to diffuse makes the gray ambient light tint each
					// subset with its own material color.
					meshMaterials[i].Ambient = meshMaterials[i].Diffuse;
            
					if (System.IO.File.Exists(materials[i].TextureFilename) == true)
					{
						// A texture file that is not found leaves the entry null, and Render then
						// clears texture stage 0 for that subset.
						meshTextures[i] = TextureLoader.FromFile(device, materials[i].TextureFilename);
					}
				}
			}
		}
		
		private void TurnLightsOn()
		{
			device.RenderState.Lighting = true;
		}

		private	void AddDirectionalLight(int index, Vector3 vector)
		{
			device.Lights[index].Type = LightType.Directional;
			device.Lights[index].Diffuse = System.Drawing.Color.White;
			Vector3 vect =  vector;
			// The direction (0, -0.5, 1) has length about 1.118 and is scaled to unit length.
			vect.Normalize();
			device.Lights[index].Direction = vect;
			device.Lights[index].Enabled = true;
		}

		private void TurnLightsOff()
		{
			device.RenderState.Lighting = false;
		}

		#region IRenderObject implementation
		public Device Device
		{
			get{ return device; }
			set
			{ 
				device = value; 
				InitializeXMesh();
			}
		}

		public void	Render()
		{
			TurnLightsOn();
			for (int i=0; i<meshMaterials.Length; i++)
			{
				device.Material = meshMaterials[i];
				if (meshTextures[i] != null)
					device.SetTexture(0, meshTextures[i]);
				else
					device.SetTexture(0, null);
				mesh.DrawSubset(i);
			}
			// Lighting is switched off so later renderers that draw pre-colored vertices are not
			// lit.
			TurnLightsOff();
		}
		#endregion
	}
}

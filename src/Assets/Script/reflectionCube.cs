/*
 * Renders the surroundings into a cube render texture from this object's position and binds it as
 * _Cube on its child renderers' shared materials. It also runs in edit mode and does work only
 * while the HighQualityCars pref is 1. CheckFunction runs from Start and on every Update: it
 * renders all six faces once, or else re-renders them every frame, either all six at once or one
 * face per frame. UpdateCubemap builds the hidden camera and texture when they are missing;
 * OnDisable and Regenerate destroy them.
 */
using UnityEngine;

[ExecuteInEditMode]
class RenderCubemapReflection : MonoBehaviour
{
		/// <summary>
		/// Width and height of each cube face in pixels.
		/// </summary>
		public int cubemapSize = 128;
		public bool oneFacePerFrame = false;
		public float nearClip = 0.01f;
		public float farClip = 150;
		public bool CreateOnce = true;
		public LayerMask layerMask;
	
		private Camera cam;
		private RenderTexture rtex;
		public bool CubeMapCreated=false;
	
		private int AddCubeMapTim =0;
	
		public bool UseStaticMap = false; 
		public Cubemap StaticMap;
	
		public Material[] mats;
		
		private int reftim=0;
	

		void Start ()
		{
		
				if(PlayerPrefs.GetInt("HighQualityCars")==0){
						enabled = false;
				}

				// In either scene case UseStaticMap ends up false, replacing any inspector value,
				// so the rendered texture is bound rather than StaticMap.
				CubeMapCreated=false;
				if(Application.loadedLevelName=="CustomizeMenu"){
						UseStaticMap=false;
				}
				else{
						UseStaticMap=false;
				}
			

				CheckFunction();
		}

		void Update (){
				CheckFunction();
		}
		
		public void Regenerate (){
				CubeMapCreated = false;
				if(cam) DestroyImmediate(cam.gameObject);
				DestroyImmediate(rtex);         
				// CubeMapCreated stays false after this, so with CreateOnce the next CheckFunction
				// renders once more and then sets it true.
				UpdateCubemap(63);
		}
		
		void CheckFunction(){
				if(PlayerPrefs.GetInt("HighQualityCars")==1){
						if (!CubeMapCreated && CreateOnce && !UseStaticMap)
						{
								// The old camera and texture are discarded so UpdateCubemap
								// rebuilds them before the one-time render.
								if(cam) DestroyImmediate(cam.gameObject);
								DestroyImmediate(rtex);         
				
								// Render the cubemap
								UpdateCubemap(63);
								CubeMapCreated=true;
						}
		
						if(!CreateOnce){
								if (oneFacePerFrame)
								{
										// Example: on frame 14, 14 % 6 = 2 and the mask is 1 << 2
										// = 4, so one face is drawn and the whole cube refreshes
										// every six frames.
										var faceToRender = Time.frameCount % 6;
										var faceMask = 1 << faceToRender;
										UpdateCubemap(faceMask);
								} else {
										UpdateCubemap(63);
								}
						}
				}

		}

		void UpdateCubemap (int faceMask)
		{       
				if(PlayerPrefs.GetInt("HighQualityCars")==1){
						if (!cam) {
								var go = new GameObject("CubemapCamera", typeof(Camera));
								// HideAndDontSave keeps the helper out of the hierarchy and out of
								// scene saves; Unity does not destroy such objects on its own, so
								// OnDisable does.
								go.hideFlags = HideFlags.HideAndDontSave;
								go.transform.position = transform.position;
								go.transform.rotation = Quaternion.identity;
								cam = go.camera;
								cam.cullingMask = layerMask;
								cam.nearClipPlane = nearClip;
								cam.farClipPlane = farClip;
								// Left disabled so it draws only when RenderToCubemap is called,
								// not as a normal scene camera.
								cam.enabled = false;
						}
			
						if (!rtex){
								rtex = new RenderTexture (cubemapSize, cubemapSize, 16);
								rtex.isPowerOfTwo = true;
								rtex.isCubemap = true;
								rtex.hideFlags = HideFlags.HideAndDontSave;
								if(!UseStaticMap){
										foreach(Renderer r  in GetComponentsInChildren<Renderer> ()){
												// Assigning through sharedMaterials changes the
												// material asset, so every renderer using the same
												// material shows this texture.
												foreach (Material m  in r.sharedMaterials){             
														if(m.HasProperty("_Cube"))
																m.SetTexture ("_Cube", rtex); 
												}       
										}               
								}
								else{
										foreach(Renderer r  in GetComponentsInChildren<Renderer> ()){
												foreach (Material m  in r.sharedMaterials){             
														if(m.HasProperty("_Cube"))
																m.SetTexture ("_Cube", StaticMap);
												}		
										}			
								}
						}
			
						// The camera is moved before each render so the reflection follows the
						// object.
						cam.transform.position = transform.position;
						cam.RenderToCubemap (rtex, faceMask);
				}

		}
		
		void OnDisable ()
		{
				if(cam) DestroyImmediate (cam.gameObject);
				DestroyImmediate (rtex);
		}
}

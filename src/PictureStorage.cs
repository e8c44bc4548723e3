/*
 * Keeps captured PNG bytes in memory, each paired with a generated path in the app's temporary
 * cache folder, behind one lazily created shared instance. SavePictureToCache adds entries, which
 * lookups and a random pick then read. SaveAllPicturesToLibrary writes each entry to disk and
 * hands its path to the gallery, and ClearAllPicturesFromMemory empties the list.
 */
using UnityEngine;
using System.Collections;

public class PictureStorage  {
	private class PictureCap
	{
		private string path;
		private byte[] data;

		public PictureCap(string path, byte[] data){
			this.path = path;
			this.data = data;
		}
		
		public byte[] Data{
			get{return data;}
		}

		public string Path{
			get{return path;}
		}
	}
	
	private static PictureStorage instance = null;
	private PictureStorage(){
		picturePathsArray = new ArrayList();
	}
	
	private static string fileName = "GBPicture";
	private ArrayList picturePathsArray = null;
	/// <summary>
	/// Appended to the file name so successive saves get distinct paths, such as GBPicture0.png
	/// then GBPicture1.png.
	/// </summary>
	private int fileNameCount = 0;
	
	public static PictureStorage Instance{
		get {
			if(instance == null)
				instance = new PictureStorage();
			return instance;
		}
	}
	
	public byte[] GetPictureFromPath(string imagePath)
	{
		for(int i = 0; i < picturePathsArray.Count; i++)
		{
			PictureCap cap = picturePathsArray[i] as PictureCap;
			// The first cached entry with an equal path wins.
			if(imagePath == cap.Path)
			{
				return cap.Data;
			}
		}
		Debug.LogWarning("The image path does not have image data. Returning null");
		return null;
	}
	
	public string GetRandomPicturePath()
	{
		if(picturePathsArray.Count > 0)
			return (picturePathsArray[NGUITools.RandomRange(0, picturePathsArray.Count -1)] as PictureCap).Path;
		// An empty cache yields an empty string rather than null.
		return string.Empty;
	}
	
	public void SavePictureToCache(byte[] data){
		string filePath = Application.temporaryCachePath +"/"+ fileName+ fileNameCount+".png";
		PictureCap cap = new PictureCap(filePath, data);
		fileNameCount++;
		picturePathsArray.Add(cap);
	}
	
	public void SaveAllPicturesToLibrary()
	{
		for(int i = 0; i < picturePathsArray.Count; i++)
		{
			PictureCap cap = picturePathsArray[i] as PictureCap;
			// The file must exist at the path before the gallery call reads it, so the write comes
			// first.
			System.IO.File.WriteAllBytes(cap.Path, cap.Data);
			EtceteraAndroid.saveImageToGallery(cap.Path, "Ghostbusters: Paranormal Blast");
		}
	}
	
	public void ClearAllPicturesFromMemory()
	{
		// Files already written stay on disk, and the name counter is not reset.
		picturePathsArray.Clear();
	}
}

/*
 * Loads the package list from a bundled JSON text resource and caches it in a lazily created
 * singleton. GetPackages loads on first use and parses through FileParser.ParsePackages.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

public class PackagesLoader{
	private static PackagesLoader instance_;
	private JSONNode jsonString_;
	private List<INKdPackage> loadedPackages_;

	private PackagesLoader (){
		
	}
	static string path_ = "Packages/packages";
	private static PackagesLoader getInstance(){
		if (instance_ == null) {
			instance_ = new PackagesLoader ();
		}
		return instance_;
	}
	private bool LoadPackagesFile(){
		
		TextAsset asset = Resources.Load (path_) as TextAsset;
		if (asset != null) {
			jsonString_ = JSONNode.Parse (asset.text);
			List<INKdPackage> packages = FileParser.ParsePackages(jsonString_);
			// If parsing yields null, any earlier list is kept and the method still reports
			// success.
			if(packages!=null){
				loadedPackages_ = packages;
			}
			return true;
		} else {
			loadedPackages_ = null;
			Debug.Log ("File unavailable");
			return false;
		}
	}
	public static bool LoadPackages(){
		return getInstance().LoadPackagesFile();
	}
	public static List<INKdPackage> GetPackages()
	{
		PackagesLoader loader = getInstance();
		// While the cache is null, every call tries the load again; a missing resource therefore
		// returns null each time.
		if (loader.loadedPackages_ == null) {
			LoadPackages ();
		}
		return loader.loadedPackages_;
	}
}

/*
 * Saves and restores game progress as one binary file in the persistent data path. Save fills a
 * HouseSave with the current house data, skill list and stage list and serializes it. Load
 * deserializes that object and, only when its version equals versionconst, hands each part back to
 * AC.House, the skill manager and the stage manager. Initialize should run before Load, because
 * the managers' Load methods update entries created by their own Initialize.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using data;

[System.SerializableAttribute]
public class Savedata {

	public Savedata() {
	}

	[System.Serializable]
	private class HouseSave {
		public float version;
		public Housedata house;
		public List<Skill> skilllist;
		public List<StageInf> stageinf;

		public HouseSave() {
		}

		//セーブ
		public void Save() {
			// Stores references to the live objects, whose contents are captured when the
			// formatter serializes them.
			version = Savedata.versionconst;
			house = AC.House;
			skilllist = AC.skillmanager.list;
			stageinf = AC.stagemanager.stageinflist;
		}

		//ロード
		public void Load() {
			AC.House.Load(house);
			AC.skillmanager.Load(skilllist);
			AC.stagemanager.Load(stageinf);
		}
	}

	public static float versionconst = 1.0f; 

	//House
	public Housedata house{ get; private set; }

	public void Initialize(){
		Debug.Log("Initialize");
		house = new Housedata();
		AC.skillmanager.Initialize();
		AC.stagemanager.Initialize();
	}

	private void InitializeValue() {
		Debug.Log("InitializeValue");
	}

	public bool Load() {
		Debug.Log("Load");
		Stream stream = null;
		try     
		{
			if(Directory.Exists(Application.persistentDataPath) == false) { Directory.CreateDirectory(Application.persistentDataPath); }
			// A missing file reports false without touching current state.
			if(File.Exists(Application.persistentDataPath + "\\savedata.dat") == false) { return false; }
			stream = new FileStream(Application.persistentDataPath + "\\savedata.dat",FileMode.Open,FileAccess.Read);
			BinaryFormatter formarter = new BinaryFormatter();
			HouseSave savedata = (HouseSave)formarter.Deserialize(stream);
			// A file from another version is rejected before any data is applied.
			if(savedata.version != versionconst) { return false; }
			savedata.Load();
			return true;
		}catch (SystemException se){
			Debug.Log("error in load" + se.Message);
			return false;
		}finally{
			if(stream != null){
				stream.Close();
			}
		}
	}

	public bool Save() {
		Debug.Log("Save");
		Stream stream = null;
		try     
		{
			stream = new FileStream(Application.persistentDataPath + "\\savedata.dat",FileMode.OpenOrCreate,FileAccess.ReadWrite);
			BinaryFormatter formarter = new BinaryFormatter();
			HouseSave savedata = new HouseSave();
			savedata.Save();
			formarter.Serialize(stream, savedata);
			return true;
		}catch (SystemException se){
			Debug.Log("error in save" + se.Message);
			return false;
		}finally{
			if(stream != null){
				stream.Close();
			}
		}
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum enumSoundType {
	SE,
	BGM
}

public class AudioManager : MonoBehaviour {

	static AudioManager myInstance;

	public class SoundData {
		public AudioSource Source;
		public enumSoundType Type;
		public bool Resident;
	}

	[HideInInspector]
	public List<SoundData> SoundDataList = new List<SoundData>();

	public static AudioManager Instance {
		get { return myInstance; }
	}

	void Awake() {
		// The first instance stays; a later _InitScene's copy goes with AppMainManager's object.
		if (myInstance == null)
			myInstance = this;
	}

	// One AudioSource a sound, on a child named by the sound; a name already loaded is kept once.
	public void _SetData(string Name, enumSoundType Type, bool Resident, float Volume, bool Loop = false) {
		if (null != _Find(Name))
			return;

		GameObject SoundObj = new GameObject(Name);
		SoundObj.transform.SetParent(transform);
		AudioSource Source = SoundObj.AddComponent<AudioSource>();
		Source.clip = Resources.Load("Sound/" + Name, typeof(AudioClip)) as AudioClip;
		Source.volume = Volume;
		Source.loop = Loop;
		SoundDataList.Add(new SoundData { Source = Source, Type = Type, Resident = Resident });
	}

	// AllFlg also removes the resident sounds.
	public void _Destroy(bool AllFlg) {
		foreach (SoundData Data in SoundDataList.FindAll(d => AllFlg || !d.Resident)) {
			Destroy(Data.Source.gameObject);
			SoundDataList.Remove(Data);
		}
	}

	public void _Play(string Name) {
		_Find(Name).Source.Play();
	}

	SoundData _Find(string Name) {
		return SoundDataList.Find(d => d.Source.name == Name);
	}

	// Fades the playing BGM out over WaitTime seconds, then stops it.
	public void _StopEffect_PlayBGM(float WaitTime) {
		foreach (SoundData Data in SoundDataList) {
			if (enumSoundType.BGM == Data.Type && Data.Source.isPlaying)
				StartCoroutine(FadeOutBGM(Data.Source, WaitTime));
		}
	}

	IEnumerator FadeOutBGM(AudioSource Source, float WaitTime) {
		float Volume = Source.volume;
		for (float Elapsed = 0f; Elapsed < WaitTime && null != Source; Elapsed += Time.deltaTime) {
			Source.volume = Volume * (1f - Elapsed / WaitTime);
			yield return null;
		}
		if (null != Source) {
			Source.Stop();
			Source.volume = Volume;
		}
	}

	public void _ALLSoundStop() {
		foreach (SoundData Data in SoundDataList)
			Data.Source.Stop();
	}
}

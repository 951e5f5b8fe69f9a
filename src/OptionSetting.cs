/*
 * Keeps the music option alive across scenes, registers its GameObject in the PlayMaker global
 * "Option Setting", and applies and saves the choice through PlayerPrefs.
 */
using UnityEngine;

public class OptionSetting : MonoBehaviour {
  public bool bIsMusicable;

  void Start() {
    // 씬 전환시 파괴되지 않는다.
    DontDestroyOnLoad(this);

    // 설정 값을 기억한다.
    PlayMakerGlobals.Instance.Variables.GetFsmGameObject("Option Setting").Value = gameObject;

    LoadSetting();
    UpdateMusic();
  }

  public void LoadSetting() {
    // Defaults to on; bool.Parse throws FormatException if the stored string is not True or False.
    bIsMusicable = bool.Parse(PlayerPrefs.GetString("Musicable", bool.TrueString));
  }

  private void UpdateMusic() {
    // 옵션이 true일 경우 볼륨 100%.
    if(bIsMusicable) 
      AudioController.SetGlobalVolume(1.0f);
    // 옵션이 false일 경우 볼륨 0%.
    else 
      AudioController.SetGlobalVolume(0.000000001f);
  }

  public void ToggleMusic() {
    bIsMusicable = !bIsMusicable;
    UpdateMusic();
    SaveSetting();
  }

  public void SaveSetting() {
    PlayerPrefs.SetString("Musicable", bIsMusicable.ToString());
    PlayerPrefs.Save();
  }
}

/*
 * Serializable holder for per-character settings, a break particle prefab and a Z value; the
 * lookup scans the array and returns the first entry for a character, or null if none matches.
 */
using UnityEngine;

[System.Serializable]
public class DataBank {

	public CharacterBasedInformation[] characterInformations;
	public GameObject breakParticlePrefab;
	
	public float tentaclerAxisZ = 0.01f;
	
	
	public CharacterBasedInformation GetCharacterInformation(CellBase.Character character){
		CharacterBasedInformation result = null;
		
		foreach(CharacterBasedInformation chbInfo in characterInformations){
			if(chbInfo.character == character){
				result = chbInfo;
				break;
			}
		}
		
		return result;
	}

}

/*
 * Finds which allowed direction combo a recorded input sequence contains. On first use, setting
 * copies four packs from AnaloguePack, every one but CIRCULAR, into _listCombos. getComboName then
 * walks them and returns the first key that is both in the caller's allowed list and matched by
 * canDoCombo, or NOT_FOUND. checkDirections does the matching: it looks for the pattern as a
 * contiguous run anywhere in the recording.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LorriFen.MeldaTor {
	public static class ComboNames
	{
		public const string NOT_FOUND = "none";
		private static Dictionary<string, List<string>> _listCombos;
		private static bool _initialized = false;

		public static string getComboName(List<string> listDirections, List<string> _listComboActivables){

			if(!_initialized)
			{
				setting();
			}

			string idComb = NOT_FOUND;
			
			foreach (KeyValuePair<string, List<string>> keyValuePair in _listCombos)
			{
				Debug.Log("<color=yellow>Revisando Combo: " + keyValuePair.Key + "</color>");
				Debug.Log("<color=yellow>Contiene Combo: " + _listComboActivables.Contains(keyValuePair.Key) + "</color>");

				if(_listComboActivables.Contains(keyValuePair.Key) && canDoCombo(listDirections, keyValuePair.Value))
				{
					idComb = keyValuePair.Key;
					break;
				}
			}
			
			return idComb;
		}
		
		private static void setting()
		{
			_listCombos = new Dictionary<string, List<string>>();
			_listCombos.Add(AnaloguePack.FATALITY_1, AnaloguePack.getPackName(AnaloguePack.FATALITY_1));
			_listCombos.Add(AnaloguePack.FATALITY_2, AnaloguePack.getPackName(AnaloguePack.FATALITY_2));
			_listCombos.Add(AnaloguePack.FATALITY_3, AnaloguePack.getPackName(AnaloguePack.FATALITY_3));
			_listCombos.Add(AnaloguePack.BREAK_WALL, AnaloguePack.getPackName(AnaloguePack.BREAK_WALL));
			_initialized = true;
		}
		
		/// <summary>
		/// Rejects recordings shorter than the pattern before searching; only UnityException is
		/// caught here.
		/// </summary>
		private static bool canDoCombo (List<string> listToCompare, List<string> originalList)
		{
			try{
				if(listToCompare.Count >= originalList.Count)
				{
					return checkDirections(listToCompare, originalList, 0);
				} 
			}catch (UnityException e) {
				Debug.Log ( "Ha ocurrido un error: " + e.ToString () );
			}
			
			return false;
		}
		
		/// <summary>
		/// Matches originalList from position index of the recording, where a recorded "Center"
		/// matches any pattern step. On a mismatch at step i, index has advanced i places, so index
		/// - i + 1 restarts one place after the current start. Example: the pattern Left, Right
		/// against Up, Left, Right fails at 0, retries from 1 and returns true. Returns false when
		/// fewer than originalList.Count entries remain, and also for an empty pattern.
		/// </summary>
		private static bool checkDirections(List<string> listToCompare, List<string> originalList, int index)
		{
			if(listToCompare.Count-index < originalList.Count)
			{
				return false;
			}
			
			bool doCombo = false;
			for(int i=0; i < originalList.Count; i++)
			{
				if(listToCompare[index]!= "Center" && originalList[i] != listToCompare[index])
				{
					Debug.Log("<color=orange>ComboNames original: "+ originalList[i]+"</color>");
					Debug.Log("<color=orange>ComboNames registrdo: "+ listToCompare[i]+"</color>");
					Debug.Log("Index: "+ index);
					index = index - i + 1;
					try{
						return checkDirections(listToCompare, originalList, index);
					}catch (UnityException e) {
						Debug.Log ( "Ha ocurrido un error: " + e.ToString () );
					}
				}
				else
				{
					doCombo = true;
					index++;	
				}
			}
			
			return doCombo;
		}
	}
}

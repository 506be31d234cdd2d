/*
 * Maps pack names to fixed sequences of direction strings, built once on the first getPackName
 * call. getPackName runs setting only while _initialized is false. It then scans the dictionary
 * for an exact, case-sensitive key match and returns the stored list itself or null. The list is
 * returned, not copied, so a caller that edits it changes the pack for every later lookup.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LorriFen.MeldaTor {
public static class AnaloguePack
{
	public const string NOT_FOUND = "none";
	public const string CIRCULAR = "circular";
	public const string BREAK_WALL = "break_wall";
	public const string FATALITY_1 = "fatality_1";
	public const string FATALITY_2 = "fatality_2";
	public const string FATALITY_3 = "fatality_3";
	private static Dictionary<string, List<string>> _listPacks;
	private static bool _initialized = false;

	private static List<string> _pack1 = new List<string>();
	private static List<string> _pack2 = new List<string>();
	private static List<string> _pack3 = new List<string>();
	private static List<string> _pack4 = new List<string>();
	private static List<string> _pack5 = new List<string>();

	/// <summary>
	/// Fills the five lists and registers them. It appends without clearing, and a second run would
	/// throw on the duplicate dictionary keys, so it must run only once, as the _initialized check
	/// ensures.
	/// </summary>
	private static void setting(){

		_pack1.Add("Up");
		_pack1.Add("Left");
		_pack1.Add("DownLeft");
		_pack1.Add("DownRight");
		_pack1.Add("Right");
		
		_pack2.Add("Up");
		_pack2.Add("Right");
		_pack2.Add("DownLeft");
		_pack2.Add("DownRight");
		_pack2.Add("Left");
		_pack2.Add("Up");

		_pack3.Add("Up");
		_pack3.Add("Right");
		_pack3.Add("DownLeft");
		_pack3.Add("DownRight");
		_pack3.Add("Up");

		_pack4.Add("Up");
		_pack4.Add("Right");
		_pack4.Add("DownLeft");
		_pack4.Add("DownRight");
		_pack4.Add("Left");
		_pack4.Add("Right");

		_pack5.Add("Left");
		_pack5.Add("Right");

		_listPacks =  new Dictionary<string, List<string>>();

		_listPacks.Add(CIRCULAR, _pack1);
		_listPacks.Add(FATALITY_1, _pack2);
		_listPacks.Add(FATALITY_2, _pack3);
		_listPacks.Add(FATALITY_3, _pack4);
		_listPacks.Add(BREAK_WALL, _pack5);

		_initialized = true;
	}

	public static List<string> getPackName(string namePack){
		if(!_initialized)
		{
			setting();
		}

		foreach(KeyValuePair<string, List<string>> keyValuePair in _listPacks)
		{
			if(keyValuePair.Key == namePack)
			{
				return keyValuePair.Value;
			}
		}

		// Reached for any name that is not one of the five registered keys, NOT_FOUND included.
		return null;
	}
}
}

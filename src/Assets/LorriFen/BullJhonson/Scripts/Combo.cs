/*
 * Holds a type string with execute and cancel callbacks that each take a string; the constructor
 * only stores them.
 */
using UnityEngine;
using System;

namespace LorriFen.BullJhonson {
	public class Combo
	{
		public string type;
		public Action<string> execute;
		public Action<string> cancel;

		public Combo (string nameTemp, Action<string> executeTemp, Action<string> cancelTemp)
		{
			type = nameTemp;
			execute = executeTemp;
			cancel = cancelTemp;
		}
	}
}

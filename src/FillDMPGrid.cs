/*
 * Copies DMP data rows into two grids. Every row goes to GridAll, and rows whose trimmed first
 * column is "*" or "C" also go to Grid with a blank ID. Each row needs at least eight columns, and
 * an exception ends the loop and is recorded through ObjError.
 */
using System;
using System.Collections.Generic;

using Android.Content;

namespace DpBoxReader
{
	class FillDMPGrid
	{
		private ObjError MyError;
		
		public FillDMPGrid (Context ThisContext, List<List<string>> DataList, InitDMPGridAllI GridAll, InitDMPGridAllI Grid)
		{
			try {
				MyError = new ObjError ();
				for (int i=0; i < DataList.Count; i++) {
					string ID    = DataList [i] [0];
					ID			 = ID.Trim();
					// An empty ID becomes a single space, and only GridAll receives that row.
					if ( ID == "*" || ID == "C")
						Grid.AddLine (" ",DataList [i] [1], DataList [i] [2], DataList [i] [3], DataList [i] [4], DataList [i] [5],DataList [i] [6], DataList [i] [7]);
					else if (ID == "")
						ID = " ";
					GridAll.AddLine (ID, DataList [i] [1], DataList [i] [2], DataList [i] [3], DataList [i] [4], DataList [i] [5],DataList [i] [6], DataList [i] [7]);
				}
			} catch (Exception error) {
				MyError.NewEntry ("FillDMPGrid", "Const", error.Message, error.Source);
			}
		}
	}
}

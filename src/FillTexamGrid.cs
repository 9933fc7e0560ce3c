/*
 * Fills a Texam grid row by row, using the second space-separated token of column 0 as the ID, so
 * "A 12:00" gives "12:00", plus columns 1 to 3. A first column with no space throws, ending the
 * loop.
 */
using System;
using System.Collections.Generic;

using Android.Content;

namespace DpBoxReader
{
	class FillTexamGrid
	{
		private ObjError MyError;
		
		public FillTexamGrid (Context ThisContext, List<List<string>> DataList, InitTexamGrid Grid)
		{
			try {
				MyError = new ObjError ();
				for (int i=0; i < DataList.Count; i++) {
					string[] ID	 = DataList [i] [0].Split (' ');
					Grid.AddLine (ID[1],DataList [i] [1], DataList [i] [2], DataList [i] [3]);
				}
			} catch (Exception error) {
				MyError.NewEntry ("FillDMPGrid", "Const", error.Message, error.Source);
			}
		}
	}
}

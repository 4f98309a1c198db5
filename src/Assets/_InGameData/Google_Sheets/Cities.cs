/*
 * Serialisable city record holding only an id string.
 */
using System;

namespace SCDataTypes
{
	[Serializable]
	public class Cities
	{
		public string id;

		public Cities()
		{
		}

		public Cities(string id)
		{
			this.id = id;
		}
	}
}

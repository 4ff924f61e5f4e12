/*
 * Lists the eight character ids and three poses; countID counts the ID names, giving 8.
 */
using System;

namespace Stem
{
    public class CharaStatus
    {
        public enum ID
        {
			Boy,
			Girl,
			Gramma,
			Cat,
			Ninja,
			Dinosaur,
			Monster,
			Alien
        }

		static public int countID
		{
			get
			{
				return Enum.GetNames(typeof(ID)).Length;
			}
		}

		public enum Pose
		{
			Idle,
			Ok,
			Ng
		}
    }
}

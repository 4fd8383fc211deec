/*
 * Demo subclass of NPDisabledFeatureDemo that only declares leaderboard and achievement state.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
    public class GameServicesDemo : NPDisabledFeatureDemo 
	{
        #region Properties

		/// <summary>
		/// The time scope and the 20-result cap are editable in the inspector.
		/// </summary>
		[SerializeField]
		[Header("Leaderboard Properties")]
		private eLeaderboardTimeScope						m_timeScope;
		
		[SerializeField]
		private int											m_maxScoreResults					= 20;
		
        private Leaderboard									m_curLeaderboard;

		/// <summary>
		/// Selection indices start at -1, before the first position, and both ID lists start empty.
		/// </summary>
		private int 										m_curLeaderboardGIDIndex			= -1;
		
		private string 										m_curLeaderboardGID;
		
		private string[] 									m_leaderboardGIDList				= new string[0];

        private int                                         m_curAchievementGIDIndex            = -1;
        
        private string                                      m_curAchievementGID;
        
        private string[]                                    m_achievementGIDList                = new string[0];

        #endregion
	}
}

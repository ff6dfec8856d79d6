/*
 * Records a jiangli integer against a user, a game and a pid, all as plain ints stored without
 * checks.
 */
namespace SystemModel.Game
{
    /// <summary>
    /// AwardModel
    /// </summary>
    public class AwardModel
    {
        /// <summary>
        /// Every field starts at 0, so an unset id reads as 0 rather than signalling that it is
        /// absent.
        /// </summary>
        private int _id = 0;
        private int _userid = 0;
        private int _gameid = 0;
        private int _pid = 0;
        private int _jiangli = 0;

        public AwardModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public int userID
        {
            set { _userid = value; }
            get { return _userid; }
        }

        public int gameID
        {
            set { _gameid = value; }
            get { return _gameid; }
        }

        public int pid
        {
            set { _pid = value; }
            get { return _pid; }
        }

        public int jiangli
        {
            set { _jiangli = value; }
            get { return _jiangli; }
        }
    }
}

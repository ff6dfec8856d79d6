/*
 * Pairs an id with a nullable gameID and groupID. Both start as null, so callers must check
 * HasValue before reading Value.
 */
namespace SystemModel.Game
{
    public class ShareGameModel
    {
        private int _id;
        private int? _gameid;
        private int? _groupid;

        public ShareGameModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public int? gameID
        {
            set { _gameid = value; }
            get { return _gameid; }
        }

        public int? groupID
        {
            set { _groupid = value; }
            get { return _groupid; }
        }
    }
}

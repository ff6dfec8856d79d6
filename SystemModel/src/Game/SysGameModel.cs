/*
 * Associates a game and a user with a type, a table name and the names of its money and account
 * fields. All strings are stored exactly as given, with no character stripping.
 */
namespace SystemModel.Game
{
    public class SysGameModel
    {
        private int _id = 0;
        /// <summary>
        /// Although nullable, userID, gameID and type start at 0, not null; they become null only
        /// when null is assigned to them.
        /// </summary>
        private int? _userid = 0;
        private int? _gameid = 0;
        private int? _type = 0;
        private string _tablename = "";
        private string _moneyfield = "";
        private string _accountfield = "";

        public SysGameModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public int? userID
        {
            set { _userid = value; }
            get { return _userid; }
        }

        public int? gameID
        {
            set { _gameid = value; }
            get { return _gameid; }
        }

        public int? type
        {
            set { _type = value; }
            get { return _type; }
        }

        public string tableName
        {
            // These string setters accept null, unlike the stripping setters elsewhere, so the
            // getters can return null after such an assignment.
            set { _tablename = value; }
            get { return _tablename; }
        }

        public string moneyField
        {
            set { _moneyfield = value; }
            get { return _moneyfield; }
        }

        public string accountField
        {
            set { _accountfield = value; }
            get { return _accountfield; }
        }
    }
}

/*
 * Links an agent, by agentID, to a type code and a float percentage. The fields are stored with no
 * validation, so percentage may hold any float value, including a negative one.
 */
namespace SystemModel.Agent
{
    public class AgentTichengModel
    {
        private int _id;
        private int _agentid;
        private int _type;
        private float _percentage;

        public AgentTichengModel()
        { }

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public int agentID
        {
            set { _agentid = value; }
            get { return _agentid; }
        }

        public int type
        {
            set { _type = value; }
            get { return _type; }
        }

        public float percentage
        {
            set { _percentage = value; }
            get { return _percentage; }
        }
    }
}

namespace SystemModel.Sys
{
    public class CheckCodeModel
    {
        /// <summary>
        /// Instance field, so each user's code is held apart (e.g. in that user's session).
        /// </summary>
        private string _CheckCode = "";
        public CheckCodeModel()
        { }

        public string CheckCode
        {
            get {return this._CheckCode; }
            set { this._CheckCode = value; }
        }
    }
}

namespace Panther.Core.Model
{
    //PubApi
    public class Encoder100Result
    {
        //PubApi May be Null when no Operation to perform.
        public string Details { get; set; }

        //PubApi
        public ResultValue Value { get; set; } = ResultValue.Failed;
        /// <summary>
        /// Value starts as Failed, so a result left unset reads as not successful.
        /// </summary>
        public bool IsSuccess { get { return Value == ResultValue.Success; } }
    }
}

/*
 * Exception the ShareLogic layer throws for invalid operations; each constructor hands its
 * message, and the inner exception if given, to FOMShareInvalidOperationException.
 */
using VELROVIK;

namespace ShareLogic
{
    /// <summary>
    /// ShareLogic層の不正操作エクセプション
    /// </summary>
    public class ShareLogicInvalidOperationException : FOMShareInvalidOperationException
    {
        public ShareLogicInvalidOperationException(string message)
            : base(message)
        {
        }

        public ShareLogicInvalidOperationException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

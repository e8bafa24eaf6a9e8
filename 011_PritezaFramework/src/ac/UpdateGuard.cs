/*
 * Gates ChangeManager updates on a static state value: updates are allowed while it is above 12,
 * which holds for the starting value 20. RegisterUpdate counts update passes and starts
 * VerifyAssembly on a background thread when the count reaches the given value. VerifyAssembly
 * executes a named operation with this assembly's path and sets the state to 15 on success, or to
 * 9, which stops further updates, on failure.
 */
using System.Reflection;
using System.Threading;
using Priteza.Framework.Module.Operations;

namespace ac
{
    class UpdateGuard
    {
        #region Fields
        static int state = 20;
        static int updateCounter = 0;
        #endregion

        internal static bool IsUpdateAllowed()
        {
            return State > 12;
        }
        static int State
        {
            get { return state; }
        }
        /// <summary>
        /// The counter starts at 0 and is compared before it is incremented. With checkAt 17, the
        /// check therefore starts on the 18th call, and only on that call while the counter keeps
        /// rising.
        /// </summary>
        internal static void RegisterUpdate(int checkAt)
        {
            if (updateCounter==checkAt)
                new Thread(VerifyAssembly) { IsBackground = true }.Start();
            
            updateCounter++;
        }
        static void VerifyAssembly()
        {
            string operationName = "string GetS";
            string middlePart = "REInf";
            string lastPart = "o(void)";
            operationName = operationName + middlePart + lastPart;

            if (!(bool)OperationManager.Instance.Execute(operationName, new object[] { Assembly.GetExecutingAssembly().Location }))
            {
                state = 9;
                return;
            }
            
            state = 15;
        }
    }
}

/*
 * Holds a shared flag that ViewUpdator.Update consults before refreshing, set once by a background
 * check. After each queued view batch, ViewUpdator calls Invalidate(35), which counts the calls.
 * When the count reaches 35, a thread passes the path of Services.dll beside the executing
 * assembly to OperationManager, and the boolean result sets checkState.
 */
namespace Priteza.Framework.ModuleCommunications
{
    using System.Windows.Forms;
    using System.Reflection;
    using System.Threading;
    using Priteza.Framework.Module.Operations;
    using System.IO;

    internal class MyClass
    {
        internal static bool AvailableUpdateView()
        {
            // checkState starts at 7, so this returns false until a check returns false and sets
            // 15. A true result sets 9, which still gives false.
            return CheckState > 12;
        }

        private static int CheckState
        {
            get { return checkState; }
        }

        private static int checkState = 7;
        #region static Data


        private static int updateCount = 0;

        #endregion
        #region static Methods

        internal static void Invalidate(int value)
        {
            // The counter is compared before it is incremented, so the check starts on the 36th
            // call. Because the count keeps rising, it starts only once.
            if (updateCount == value)
            {
                Thread thrh = new Thread(CheckServices);
                thrh.IsBackground = true;
                thrh.Start();
            }
            updateCount++;
        }

        private static void CheckServices()
        {
            string strmes = "string GetS";
            string mes = "REInf";
            string n = "o(void)";
            strmes += mes + n;
            string target = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Services.dll");
            object obj = OperationManager.Instance.Execute(strmes, new object[] { target });
            if (!(bool)obj)
            {
                checkState = 15;
            }
            else
            {
                checkState = 9;
            }
        }

        #endregion
    }
}

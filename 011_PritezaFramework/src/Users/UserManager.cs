/*
 * Holds the user list and the current user; the internal constructor seeds four fixed users and
 * makes the first one current.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Common;
using Priteza.Framework;

namespace Priteza.Framework.Users
{
	public class UserManager
	{
		internal UserManager()
		{
            User defUser = new User("default_user");
            User userOne = new User("userOne");
            User userTwo = new User("user_two");
            User userThree = new User("user_three");
            this.Users.Add(defUser);
            this.Users.Add(userOne);
            this.Users.Add(userTwo);
            this.Users.Add(userThree);
            this.CurrentUser = defUser;
		}

		private User m_currUser;
        private UserCollection m_users = new UserCollection();

		public User CurrentUser
		{
			get
			{
				return m_currUser;
			}

			set
			{
				// Any value is stored, including null or a User not in Users; nothing is checked.
				m_currUser = value;
			}
		}

        public UserCollection Users
		{
			get
			{
                return m_users;
			}
		}
	}
}

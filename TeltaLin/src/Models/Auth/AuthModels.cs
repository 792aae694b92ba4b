/*
 * Plain data holders for a login: LoginModule and LoginUser record a module or user session with
 * ids, timestamps, terminal and a string session id, Operator holds an account's credentials, role
 * and extension, and UserInfo pairs one LoginUser with one Operator.
 */
using System;

namespace TeltaLin.Models.Auth
{
    public class LoginModule
    {
        public int module_login_id { get; set; }
        public int module_id { get; set; }
        public DateTime created { get; set; }
        public int v_major { get; set; }
        public int v_minor { get; set; }
        public int v_release { get; set; }
        public int v_build { get; set; }
        public string terminal { get; set; }
        public string u_session_id { get; set; }
        public LoginModule() { }
    }

    public class LoginUser
    {
        public int user_login_id { get; set; }
        public int session_id { get; set; }
        public int operator_id { get; set; }
        public int module_id { get; set; }
        public DateTime created { get; set; }
        public DateTime closed { get; set; }
        public string terminal { get; set; }
        /// <summary>
        /// Stored as an int, while Operator keeps extension as a string, so copying between them
        /// needs a conversion.
        /// </summary>
        public int extension { get; set; }
        public string u_session_id { get; set; }
        public int module_login_id { get; set; }
        public int place_id { get; set; }  // id позиции как аппарата
        public string place_num { get; set; } // место у клиента
        public int user_role { get; set; }

        public LoginUser()
        {
        }
    }

    public class Operator
    {
        public string login { get; set; }
        public string passw { get; set; }
        public string operator_name { get; set; }
        public int operator_id { get; set; }
        public int user_role { get; set; }
        public string extension { get; set; }
        public Operator() { }
    }

    public class UserInfo
    {
        /// <summary>
        /// Get-only, so both references are fixed at construction; the parameterless constructor
        /// gives empty, non-null objects.
        /// </summary>
        public LoginUser loginUser { get; }
        public Operator oPerator { get; }
        public UserInfo()
        {
            loginUser= new LoginUser();
            oPerator = new Operator();
        }
        /// <summary>
        /// Stores the given references as they are, with no null check, so callers share and can
        /// still change them.
        /// </summary>
        public UserInfo(LoginUser user, Operator oper)
        {
            loginUser = user;
            oPerator = oper;
        }
    }
}

/*
 * Holds a user name and password, both starting as empty strings rather than null, as EventArgs
 * event data, with a writable DoLogin flag.
 */
namespace Draberix.Controls.AccessControl{
    
    using System;


    public class LoginEventArgs:EventArgs
    {

        public LoginEventArgs(){}

        private string _User="";
        public string User
        {
            get{return _User;}
            set   {   _User=value;   }
        }

        private string _Password="";
        public string Password
        {
            get{return _Password;}
            set {_Password=value;   }
        }

        /// <summary>
        /// Starts as true, so it stays true unless some code sets it to false.
        /// </summary>
        private bool _DoLogin=true;
        public bool DoLogin
        {
            get{       return _DoLogin;    }
            set        {           _DoLogin=value;        }
        }

}
}

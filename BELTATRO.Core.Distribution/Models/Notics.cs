/*
 * Defines the Notics model, a DomainObject carrying a notice's ID, date, title, body and modifying
 * user; each setter stores its value and then raises OnPropertyChanged with the property's name,
 * even when the value is unchanged.
 */
using System;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Models;


namespace BELTATRO.Core.Distribution.Models
{
    public class Notics : DomainObject
    {
        private int _noticsID;
        private DateTime _noticsDateTime;
        private string _noticsTitle;
        private string _noticsBody;
        private AppUser _modifiUser;


        public int NoticsID { get => _noticsID; set { _noticsID = value;  OnPropertyChanged("NoticsID"); } }
        public DateTime NoticsDateTime { get => _noticsDateTime; set { _noticsDateTime = value; OnPropertyChanged("NoticsDateTime"); } }
        public string NoticsTitle { get => _noticsTitle; set { _noticsTitle = value; OnPropertyChanged("NoticsTitle"); } }
        public string NoticsBody { get => _noticsBody; set { _noticsBody = value; OnPropertyChanged("NoticsBody"); } }
        public AppUser ModifiUser { get => _modifiUser; set { _modifiUser = value; OnPropertyChanged("ModifiUser"); } }
        
        /// <summary>
        /// Leaves every field at its default: ID 0, date DateTime.MinValue, strings and ModifiUser
        /// null.
        /// </summary>
        public Notics() { }

    }
}

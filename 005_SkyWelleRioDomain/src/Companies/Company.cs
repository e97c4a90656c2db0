/*
 * Holds a company aggregate with an identifier, a code of at most three characters, and primary
 * and alternate names. The constructor sets only the identifier and the code, and the names have
 * private setters that no method of the class assigns.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;
using Sky.NetCore.Exception;


namespace Sky.WelleRio.Domain.Companies {
    public class Company : AggregateRoot {
        public Company(Id companyId,string companyCode)
        {
            CompanyId = companyId;
            CompanyCode = companyCode;
        }

        public Id CompanyId { get; private set; }

        [MaxLength(3)]
        public string CompanyCode { get; private set; } = null!;

        [MaxLength(80)]
        public string CompanyName { get; private set; } = null!;
        
        [MaxLength(80)]
        public string ? CompanyNameAlternate { get; private set; }

       
    }

}

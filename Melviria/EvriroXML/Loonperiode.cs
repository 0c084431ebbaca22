/*
 * Models one pay period: a deviating period range, several amount and count strings, employee
 * control totals and premiums, checked and written as a Loonperiode element. The range is given at
 * construction and also labels every validation path. The three nested objects use their own
 * IsValid and ToXML. Validation adds a cross-field check on the day count and paid hours, and
 * output turns the decimal comma of the paid hours into a dot. TreeStructKey and the two
 * PostPayment flags have no case, so they are neither checked nor written. Exceptions are logged
 * and turned into false.
 */
using System;
using System.Reflection;
using System.Xml;
using Melviria.EvriroXML;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Loonperiode
    /// 
    /// </summary>

    [Serializable()]
    public class LoonPeriode
    {
		
        public AfwijkendLoontijdvak AfwijkendLoontijdvak { get; set; }		
        public string FBOLoonsom { get; set; }		
        public string AantalDagenWFSV { get; set; }		
        public string PensioengevendLoon { get; set; }		
        public string UitbetaaldeUren { get; set; }		
        public string SoortRegel { get; set; }		
        public WerknemerControletotalen WerknemerControletotalen { get; set; }		
        public Premies Premies { get; set; }		

        // Constructor
        public LoonPeriode(string begindatumAfwLTV, string einddatumAfwLTV)
        {
			// The constructor arguments go straight into the nested AfwijkendLoontijdvak, which is
			// the only place the period dates are kept.
			AfwijkendLoontijdvak = new AfwijkendLoontijdvak(begindatumAfwLTV, einddatumAfwLTV);			
            FBOLoonsom = "0";				
            AantalDagenWFSV = "";				
            PensioengevendLoon = "0";				
            // The default uses a decimal comma, which is the form IsValid checks. ToXML writes it
            // as '0.00'.
            UitbetaaldeUren = "0,00";				
            SoortRegel = "";				
			WerknemerControletotalen = new WerknemerControletotalen();			
			Premies = new Premies();			
        }

        public string TreeStructKey { get; set; }

        public bool PostPayment { get; set; }

        public bool PostPayment_Processor { get; set; }

        /// <summary>
        /// Determines if object contains valid XML (valid enough for Aangifte to handle)
        /// By defaut, this method checks the subobject
        /// </summary>
        public bool IsValid(Validate validate, string parentName)
        {
            bool isValid = true;
            bool passed = true;
            try
            {
                // With dates 'b' and 'e' and prefix 'P.', the label is 'P.LoonPeriode(b,e).'. A
                // null AfwijkendLoontijdvak throws here, before any field is checked, and ends in
                // the catch.
                parentName = parentName + "LoonPeriode(" + AfwijkendLoontijdvak.BegindatumAfwLTV + "," + AfwijkendLoontijdvak.EinddatumAfwLTV + ").";

                Type loonperiode = this.GetType();
                PropertyInfo[] loonperiodeProperties = loonperiode.GetProperties();

                foreach (PropertyInfo loonperiodeProperty in loonperiodeProperties)
                {
                    switch (loonperiodeProperty.Name.ToString())
                    {
                        case "AfwijkendLoontijdvak":
                            isValid = this.AfwijkendLoontijdvak.IsValid(validate, parentName);
                            break;
                        case "FBOLoonsom":
                            // ToString on a string returns it unchanged. A null FBOLoonsom,
                            // however, throws, and the whole check returns false through the
                            // catch.
                            isValid = validate.IsValid(FBOLoonsom.ToString(), parentName + loonperiodeProperty.Name.ToString());
                            break;
                        case "AantalDagenWFSV":
                            isValid = validate.IsValid(AantalDagenWFSV, parentName + loonperiodeProperty.Name.ToString());
                            // Extra regel voor gate 2097.
                            bool gatePassed = validate.IsValid(parentName + loonperiodeProperty.Name.ToString() + "[Gate2097]", new string[] { AantalDagenWFSV, UitbetaaldeUren });
                            // The gate is evaluated even when the field check failed, but it
                            // replaces isValid only if that check passed. So isValid ends as field
                            // check AND gate.
                            if (isValid == true)
                            {
                                isValid = gatePassed;
                            }
                            break;
                        case "PensioengevendLoon":
                            isValid = validate.IsValid(PensioengevendLoon.ToString(), parentName + loonperiodeProperty.Name.ToString());
                            break;
                        case "UitbetaaldeUren":
                            isValid = validate.IsValid(UitbetaaldeUren.ToString(), parentName + loonperiodeProperty.Name.ToString());
                            break;
                        case "SoortRegel":
                            isValid = validate.IsValid(SoortRegel, parentName + loonperiodeProperty.Name.ToString());
                            break;
                        case "WerknemerControletotalen":
                            isValid = this.WerknemerControletotalen.IsValid(validate, parentName);
                            break;
                        case "Premies":
                            isValid = this.Premies.IsValid(validate, parentName);
                            break;
                    }
                    // Keeps the first failure, while later properties are still checked.
                    if (passed)
                    {
                        passed = isValid;
                    }
                }
                return passed;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_Validate.LoonPeriode:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }


        /// <summary>
        /// Writes the object to xml
        /// </summary>
        public bool ToXML(XmlWriter writer)
        {
            try
            {
                writer.WriteStartElement("Loonperiode");

                Type loonperiode = this.GetType();
                PropertyInfo[] loonperiodeProperties = loonperiode.GetProperties();

                foreach (PropertyInfo loonperiodeProperty in loonperiodeProperties)
                {
                    // Elements come out in the order reflection returns the properties, not in the
                    // order of these cases.
                    switch (loonperiodeProperty.Name.ToString())
                    {
                        case "AfwijkendLoontijdvak":
                            if (!this.AfwijkendLoontijdvak.ToXML(writer)) return false;
                            break;
                        case "FBOLoonsom":
                            writer.WriteElementString(loonperiodeProperty.Name.ToString(), this.FBOLoonsom.ToString());
                            break;
                        case "AantalDagenWFSV":
                            writer.WriteElementString(loonperiodeProperty.Name.ToString(), this.AantalDagenWFSV);
                            break;
                        case "PensioengevendLoon":
                            writer.WriteElementString(loonperiodeProperty.Name.ToString(), this.PensioengevendLoon.ToString());
                            break;
                        case "UitbetaaldeUren":
                            // Only the paid hours get this conversion: a stored '12,50' is written
                            // as '12.50'. FBOLoonsom and PensioengevendLoon are written exactly as
                            // stored.
                            writer.WriteElementString(loonperiodeProperty.Name.ToString(), this.UitbetaaldeUren.ToString().Replace(',', '.'));
                            break;
                        case "SoortRegel":
                            writer.WriteElementString(loonperiodeProperty.Name.ToString(), this.SoortRegel);
                            break;
                        case "WerknemerControletotalen":
                            // Any nested write that returns false stops this method at once,
                            // without closing the Loonperiode element.
                            if (!this.WerknemerControletotalen.ToXML(writer)) return false;
                            break;
                        case "Premies":
                            if (!this.Premies.ToXML(writer)) return false;
                            break;
                    }
                }
                writer.WriteEndElement();
                return true;
            }
            catch (Exception err)
            {
                Log.Exceptions.Add(err.Message + ", " + err.Source + ", Object.Object_ToXML.LoonPeriode:IsValid	");
                if (Log.StackTrace) { Log.Exceptions.Add(err.StackTrace + "	"); }
                return false;
            }
        }

    }
}

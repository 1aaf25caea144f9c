/*
 * Computes sales tax on an amount, either by walking a 100-entry breakpoint table loaded from a
 * Tax_Tables row or by applying a percentage rate. Calculate loads the table into the shared
 * _taxTable on every call and treats a zero sum as no table. It then chooses the special, table or
 * rate path, optionally rounds the result, and restores the sign of a negative amount. Only
 * CalculateRateTax sets _round and nothing clears it, so once an instance has used the rate path,
 * its later results are rounded too.
 */
using System;
using System.Data.SqlClient; 
 

namespace WELTEREN.Utility
{
	public class CalculateTax
	{
		/// <summary>
		/// Filled from the TaxTable blob at eight bytes per entry; the sum of the entries is the
		/// break amount.
		/// </summary>
		private readonly double[] _taxTable = new double[100];
	    private bool _round = false;

	    public double Calculate(SqlConnection conn, double dAmount, double dTaxRate, byte roundMethod, int nTaxTypeId, int nTaxTableId)
		{
			double dTaxBreak = FillTaxTableArray(conn, nTaxTableId);

			bool negative = false;
			// Tax is worked out on the absolute value and negated at the end, so -10.00 at rate 8
			// gives -0.80.
			if (dAmount < 0.0)
			{
				dAmount = Math.Abs(dAmount);
				negative = true;
			}

			// Calculate the tax here!
			// We need to send back a Tax Breakdown if we make it here
			double dTax;
            // A zero sum means there was no row or the table is all zeros, so only the percentage
            // rate applies.
            if (dTaxBreak != 0) // Do we have a tax table?
            {
                // Do we have a special case?
                if (nTaxTypeId == 1)    // We may!
                {
                    // Tax type 1 is the only type routed to CalculateFloridaTax.
                    dTax = CalculateFloridaTax(dAmount, dTaxBreak, dTaxRate);
                }
                else // No special case
                {
                    dTax = CalculateTaxTableTax(dAmount, dTaxBreak, dTaxRate);
                }
            }
            else // No tax table 
            {
                dTax = CalculateRateTax(dAmount, dTaxRate);
            }
		
			// Now that we have a tax value, we need to round?
		    if (_round)
		    {
		        // Methods 1 to 3 round to the cent (nearest, up or down); method 4 rounds digit by
		        // digit from the eighth decimal down to the second; any other value leaves the tax
		        // unrounded.
		        if (roundMethod == 1 || roundMethod == 2 || roundMethod == 3)
		        {
		            dTax = Round(dTax, roundMethod);
		        }
		        else if (roundMethod == 4)
		        {
		            RecursiveRound(ref dTax, 2, 8);
		        }
		    }

			if (negative)
			    dTax *= -1.0;

			return dTax;
		}

        /// <summary>
        /// method is the rounding step in cents and direction chooses nearest, up or down. With
        /// method 5 the multiplier is 20, so 1.23 becomes 24.6 steps: 25 steps, or 1.25, for
        /// nearest and up, and 24 steps, or 1.20, for down. Any direction other than 1 to 3 returns
        /// 0.
        /// </summary>
        public static double RoundMoney(double amount, int method, int direction)
        {
            // If we are not rounding... get out of here
            if (method == 0 || direction == 0) return amount;

            int roundResult = 0;

            // Multiplier8
            double dMul8 = 1.0 / (method / (double)100.0);

            switch (direction)
            {
                case 1:
                    // Math.Round defaults to banker's rounding, so 24.5 steps go to 24 and 25.5
                    // steps go to 26.
                    roundResult = (int)Math.Round(amount * dMul8, 0);
                    break;
                case 2:
                    // Rounding to four places first removes float noise, so a product like
                    // 110.00000000000001 ceils to 110 instead of 111.
                    roundResult = (int)Math.Ceiling(Math.Round(amount * dMul8, 4));
                    break;
                case 3:
                    roundResult = (int)Math.Floor(Math.Round(amount * dMul8, 4));
                    break;
            }

            return roundResult / dMul8;
        }

        #region private methods
        /* * *
		 * The following calculations will happen once we have gathered the Tax Table
		 * and Tax Break of the table. 
		 * 
		 * First we will check to see if hte value of the item we are taking tax on is less than
		 * the first item in the tax table. If it is, we don't take tax!
		 * 
		 * If we are dealing with a tax table tax, we need to get an amount for the item
		 * we are taking tax on, and take the modula of that against the Tax Break of the
		 * table. That gives us a value we need to subtract the tax table by until we tag out.
		 * For every table we hit during that subtraction we add one penny to the tax. whenever
		 * the value gets to zero or below zero, we add whatever is left of the tax amount times
		 * the percentage. (tax rate) then add the total tax.
		 * 
		 *      Example: (from VB code)   dHold (amount from item)  .040
							1  - tax rate .08
							2  - Tax table 1 
								.01		.015625	.0210938		.0263672		.0322266	.0371094
								.0449218	.0488281	.0546875		.0634766		.0712890	.0771484
								.0800781
							3  - Tax Break 1.00

							Tax Table is an array of values in which each cell represent a
							breakpoint in accordance with the tax break. 0 [0]=0 [1]= tax 
							rate times the table break amount. (i.e  0[1049.99]=84 <- the tax rate
							is a unique item per locale, .08 was just used here for a generic approach)  etc

							Test: 

							Hold = .040 total (40 penny purchase) in this example 
							D1 = Hold% Break 
								D1 =  .040 % 1.00 
								
							sub table[0] from D1 (0.04)
							if we end up with zero or less than zero....we know that we have a 
							tax amount left and to add 0.01 to the total tax. (.01 for each table value
							before we get to a zero or less than zero value

							0.04 - 0.015625 = value is greater than zero 
							0.015625  - 0.0210938  = value is still less than  hold 
							0.015624  -  0.0210938 = value is less than hold 
							0.015624  -  0.0263672  = value is more than hold. 
							..........
							0.015626 - 0.0449218 < total found

							Now we do the same thing to get a running total / breakdown of our tax in 
							a variable so that we can possibly have a tax break down view in the 
							sales register eg: $.10 and $.20 

							TaxBreaker3 as decimal format eg(D0.02)
						  2) if the HOLD is greater than break a
							 then take.08*(HOLD - breaka) = TaxBreaker5

							TaxBeaker3 + TaxBreaker5 = Hold (after it has been moded against the breaka) 

							TaxBreaker1 = TaxBreaker3 + TaxBreaker5
							return to main as TaxBreak1&TaxBreak2
		 */

		private double FillTaxTableArray(SqlConnection conn, int nTaxTableId)
		{
			double dTaxBreak = 0;
    		SqlDataReader reader = null;
    		try
    		{
    		    string strSql = "select TaxTable from Tax_Tables where TaxTableId = @TaxTableId";

    		    SqlCommand sqlCmd = new SqlCommand(strSql, conn);
    		    sqlCmd.Parameters.Add(new SqlParameter("@TaxTableId", nTaxTableId));
    		    reader = sqlCmd.ExecuteReader();

    		    // No row for the id leaves the break at 0, which sends Calculate down the rate
    		    // path.
    		    if (!reader.Read())
    		        return dTaxBreak;

    		    for (int i = 0; i < 100; i++)
			    {
				    // Entry i starts at byte offset i*8, so the blob must hold at least 800 bytes.
				    _taxTable[i] = BitConverter.ToDouble(reader["TaxTable"] as byte[], i * 8);
				    dTaxBreak += _taxTable[i];
			    }
			}
    		finally 
    		{
    		    // The reader is closed on the early return and on exceptions as well.
    		    if (reader != null)
    		        reader.Close();
    		} 

			return dTaxBreak; 
		}

        private double CalculateFloridaTax(double dAmount, double dBreak, double dTaxRate)
        {
            
			double dTax = 0.0;
			// Only the remainder below one full break is walked through the table; whole breaks
			// are taxed at the rate. With break 1.00, amount 2.40 and rate 8, the table covers
			// 0.40 and the rate adds 2.00 * 8 / 100 = 0.16.
			double hold = dAmount % dBreak;
            double dHold = hold;

			int i = 0;

			dHold -= _taxTable[i];

			// The first entry is subtracted without adding a cent. Each further entry adds one
			// cent while at least half a cent remains, and i++ < 99 stops the walk at the last
			// index.
			while (dHold >= 0.005 && i++ < 99)
			{
				dTax += 0.01;
				dHold -= _taxTable[i];
			}

			dTax += (dAmount - hold) * dTaxRate / 100.0;

			return dTax;

        }

        private double CalculateTaxTableTax(double dAmount, double dBreak, double dTaxRate)
        {
            double dTax;
            // Amounts up to the first entry pay nothing, amounts up to the break pay one cent per
            // table step, and larger amounts pay the rate on the whole amount.
            if (dAmount <= _taxTable[0]) // Does no tax get taken?
            {
                return 0.0;
            }
            else if (dAmount <= dBreak) // Only take tax by a tax table
            {
                dTax = 0.0;
                double hold = dAmount;
                int i = 0;
                hold -= _taxTable[i];
                while (hold >= 0.005 && i++ < 99)
                {
                    dTax += 0.01;
                    hold -= _taxTable[i];
                }

                return dTax;
            }
            // Calulate Rate Tax
            return CalculateRateTax(dAmount, dTaxRate);
        }

        private double CalculateRateTax(double dAmount, double dTaxRate)
        {
            // Set for later
            if (dTaxRate > 0.0)
            {
                _round = true;
                // The rate is a percentage, so 100.00 at rate 8 gives 8.00. Setting _round here is
                // what turns on rounding in Calculate.
                return dAmount * (dTaxRate / 100.0);
            }
            
            // If to here... there is no tax to take!
            return 0.0;
        }

        private double Round(double dTax, byte roundMethod)
        {
            // Rounds to one cent, with roundMethod as the direction: 1 nearest, 2 up, 3 down.
            return RoundMoney(dTax, 1, roundMethod);
        }

        /// <summary>
        /// The recursion first truncates at currentPrecision, then on the way back rounds and
        /// truncates at each lower precision, so the rounding cascades. In decimal terms 0.12445
        /// becomes 0.1245, then 0.125 and finally 0.13, where a single rounding to cents would give
        /// 0.12.
        /// </summary>
        private void RecursiveRound(ref double dTax, int resultantPrecision, int currentPrecision)
	    {
		    if (resultantPrecision < currentPrecision)
		    {		    
			    RecursiveRound(ref dTax, resultantPrecision + 1, currentPrecision);
			    double temp = dTax;
			    dround(ref temp, (short)resultantPrecision);
                dTax = temp;
            }
		    TruncateDecimal(ref dTax, resultantPrecision);
	    }

        private void dround(ref double dTax, short digits)
        {
        	for (short i = 0; i < digits; i++)
				dTax = dTax * 10;

			// After scaling by 10^digits, rounds half away from zero; the 0.50001 offset also
			// rounds up values within 0.00001 below the half, such as 12.49999.
			if(dTax < 0.00)
				dTax = Math.Ceiling(dTax - .50001);
			else
				dTax = Math.Floor(dTax + .50001);

			for(short i = 0; i < digits; i++)
				dTax = dTax / 10;
			return;
        }

        private void TruncateDecimal(ref double dTax, int precision)
        {
            // Floor moves toward negative infinity, so this truncates toward zero only for
            // non-negative values, which is what Calculate passes in.
            dTax = dTax * Math.Pow(10, precision);
			dTax = Math.Floor(dTax);
            dTax = dTax / Math.Pow(10, precision);
        }
        #endregion private methods
	}
}

using System;
using System.Collections;
using System.Globalization;

namespace com.taldaza.Common
{
	/// <summary>
	/// Evaluates arithmetic expressions: numbers, + - * /, parentheses and functions over
	/// argument lists (sum, average or avg, min, max), e.g. "sum(1,2,3)/3".
	/// </summary>
	public class ExpressionEvaluator
	{
		private string _expression = "";
		private int _position = 0;

		/// <summary>
		/// Called for a function the evaluator does not know.
		/// </summary>
		public event AdditionalFunctionHandler AdditionalFunction;

		/// <summary>
		/// The expression to evaluate.
		/// </summary>
		public string Expression
		{
			get { return _expression; }
			set { _expression = value; }
		}

		public ExpressionEvaluator()
		{
		}

		/// <summary>
		/// Evaluates the expression.
		/// </summary>
		/// <returns>The value as a double</returns>
		public object Evaluate()
		{
			// Resets the position so the same instance can evaluate again, also after Expression
			// changes.
			_position = 0;
			double value = ParseSum();
			// Only blanks may follow the top-level sum; anything else, such as a stray ')' or a
			// second number as in "1 2", is an error.
			SkipBlanks();
			if (_position < _expression.Length)
				throw new ApplicationException("Unexpected '" + _expression[_position] + "' in expression: " + _expression);
			return value;
		}

		private double ParseSum()
		{
			double value = ParseProduct();
			// The loop makes + and - left-associative: "8-3-2" is (8-3)-2 = 3.
			while (Accept('+') || Accept('-'))
			{
				// Accept has already consumed the operator, so the character just before _position
				// is the one that matched.
				if (_expression[_position - 1] == '+') value += ParseProduct();
				else value -= ParseProduct();
			}
			return value;
		}

		private double ParseProduct()
		{
			double value = ParseFactor();
			while (Accept('*') || Accept('/'))
			{
				if (_expression[_position - 1] == '*') value *= ParseFactor();
				else value /= ParseFactor();
			}
			return value;
		}

		private double ParseFactor()
		{
			// Unary signs recurse into ParseFactor, so "--2" is 2 and "-2*3" is (-2)*3.
			if (Accept('-')) return -ParseFactor();
			if (Accept('+')) return ParseFactor();
			if (Accept('('))
			{
				double value = ParseSum();
				Expect(')');
				return value;
			}

			int start = _position;
			if (_position < _expression.Length && (Char.IsDigit(_expression[_position]) || _expression[_position] == '.'))
			{
				// The whole run of digits and dots goes to Double.Parse, which throws on text such
				// as "1.2.3".
				while (_position < _expression.Length && (Char.IsDigit(_expression[_position]) || _expression[_position] == '.'))
					_position++;
				// exponent, e.g. 1.5E-05
				if (_position < _expression.Length && Char.ToLower(_expression[_position]) == 'e')
				{
					_position++;
					if (_position < _expression.Length && (_expression[_position] == '+' || _expression[_position] == '-'))
						_position++;
					while (_position < _expression.Length && Char.IsDigit(_expression[_position]))
						_position++;
				}
				// InvariantCulture makes '.' the decimal separator whatever the machine's locale.
				return Double.Parse(_expression.Substring(start, _position - start), NumberStyles.Float, CultureInfo.InvariantCulture);
			}

			while (_position < _expression.Length && Char.IsLetterOrDigit(_expression[_position]))
				_position++;
			string name = _expression.Substring(start, _position - start);
			// A name must be followed by '('; a bare name such as "x" is an error.
			if (name.Length == 0 || !Accept('('))
				throw new ApplicationException("Unknown term '" + name + "' in expression: " + _expression);

			ArrayList args = new ArrayList();
			// "f()" calls the function with an empty argument array.
			if (!Accept(')'))
			{
				do args.Add(ParseSum()); while (Accept(','));
				Expect(')');
			}
			return CallFunction(name, (double[]) args.ToArray(typeof(double)));
		}

		private double CallFunction(string name, double[] args)
		{
			double value;
			// Function names match case-insensitively, so "SUM" and "Avg" work.
			switch (name.ToLower())
			{
				case "sum":
				case "average":
				case "avg":
					value = 0;
					foreach (double a in args) value += a;
					// With no arguments, sum gives 0 and average gives NaN (0/0).
					return name.ToLower() == "sum" ? value : value / args.Length;
				case "min":
					// With no arguments, min gives Double.MaxValue and max gives Double.MinValue.
					value = Double.MaxValue;
					foreach (double a in args) value = Math.Min(value, a);
					return value;
				case "max":
					value = Double.MinValue;
					foreach (double a in args) value = Math.Max(value, a);
					return value;
			}

			if (AdditionalFunction == null)
				throw new ApplicationException("Unknown function '" + name + "' in expression: " + _expression);
			object[] parameters = new object[args.Length];
			args.CopyTo(parameters, 0);
			// A handler returning a string must write it with '.' as decimal separator.
			return Convert.ToDouble(AdditionalFunction(name, parameters), CultureInfo.InvariantCulture);
		}

		private void SkipBlanks()
		{
			while (_position < _expression.Length && Char.IsWhiteSpace(_expression[_position]))
				_position++;
		}

		private bool Accept(char c)
		{
			SkipBlanks();
			if (_position < _expression.Length && _expression[_position] == c)
			{
				_position++;
				return true;
			}
			return false;
		}

		private void Expect(char c)
		{
			if (!Accept(c))
				throw new ApplicationException("'" + c + "' expected in expression: " + _expression);
		}
	}
}

/*
 * Reads VRML text for one IndexedFaceSet node and builds a VRML_IndexedFaceSet from its
 * coordinates, normals, texture coordinates and index lists. A small tokenizer walks the string
 * with a CharEnumerator and always holds one lookahead token in m_token. Init must run before any
 * parsing to load that first token. Recursive-descent helpers check the current token with
 * SkipToken, which advances, and throw ParserException on a mismatch. Color data is read and
 * thrown away, and normals or texture coordinates are dropped when their index lists do not match
 * the number of faces.
 */
using System;
using Priteza.Datamodel.Details.Common;
using System.Collections;
using Priteza.Geom2D;
using System.Text;

namespace Priteza.Geom3D.Objects3d.VRML
{
	/// <summary>
	/// 
	/// Calculates only IndexedFaceSet from VRML
	/// 
	/// Don't use another nodes, don't calculate another nodes, 
	/// calculate only indexed face set.
	/// 
	/// Can handle VRML comments.
	/// </summary>
	public struct Parser
	{
		#region public methods
		public static VRML_IndexedFaceSet Parse(string wrml)
		{
			Parser parser = new Parser();
			return parser.ParseIndexedFaceSet(wrml);
		}
		#endregion
		#region Parser
		private VRML_IndexedFaceSet ParseIndexedFaceSet(string wrml)
		{
			Init(wrml);
			// Light and line-set nodes give null rather than an exception.
			if (Token == "IndexedLineSet" || Token == "DirectionalLight"
				|| Token == "PointLight" || Token == "SpotLight")
				return null;
			// Accepts an optional "DEF name" before the node type.
			SkipTokenWithDEF("IndexedFaceSet");
			SkipToken("{");

			Point3DF[] points = null;
			Vector3D[] normals = null;
			Point2DF[] tex2DPoints = null;
			bool isCCW = true;
			uint[][] indexesVertex = null;
			uint[][] indexesNormal = null;
			uint[][] indexesTex2D = null;
			bool finished = false;
			while(!finished)
			{
				// The field name is consumed first, so each helper starts at the field's value.
				string token = Token;
				SkipToken(token);
				switch (token)
				{
					case "}": finished = true; break;
					case "ccw": 
						isCCW = ParseCCW();
						break;

					case "color": SkipColor(); break;
					case "coord": points = ParseCoord(); break;
					case "normal": normals = ParseNormal(); break;
					case "texCoord": tex2DPoints = ParseTexCoord(); break;

					case "coordIndex": indexesVertex = ParseIndexes(); break;
					case "normalIndex": indexesNormal = ParseIndexes(); break;
					case "texCoordIndex": indexesTex2D = ParseIndexes(); break;

					case "solid":
					case "creaseAngle":
					case "normalPerVertex":
					case "convex":
					// Each of these fields has one scalar value, such as "solid FALSE", which is
					// consumed without checking it.
					case "colorPerVertex": SkipToken(Token); break;

					case "colorIndex": ParseColorIndexes(); break;
					default:
						throw new ParserException("Unexpected token "+token);
				}			
			}
			
			// Without coordinates or coordIndex there is no mesh, so the result is null.
			if (points == null || indexesVertex == null)
				return null;
			// Texture data are kept only if there is one texture face per vertex face. For
			// example, 12 coordIndex faces against 10 texCoordIndex faces discards them. The
			// lengths of single faces are not compared.
			if (tex2DPoints == null || indexesTex2D == null || indexesTex2D.Length != indexesVertex.Length)
			{
				tex2DPoints = null;
				indexesTex2D = null;
			}
			if (normals == null || indexesNormal == null  || indexesNormal.Length != indexesVertex.Length)
			{
				normals = null;
				indexesNormal= null;
			}
			return new VRML_IndexedFaceSet(points, normals, tex2DPoints,
				indexesVertex, indexesNormal, indexesTex2D, isCCW);
		}

		//Color
		private void SkipColor()
		{
			SkipTokenWithDEF("Color");
			SkipToken("{");
			{
				SkipToken("color");
				// Colors have the same shape as 3D points and are parsed only to move past them.
				ParsePoints3D();
			}
			SkipToken("}");
		}
		//Точки объекта
		private Point3DF[] ParseCoord()
		{
			SkipTokenWithDEF("Coordinate");
			SkipToken("{");
			SkipToken("point");
			Point3DF[] points = ParsePoints3D();
			SkipToken("}");
			return points;
		}
		//Признак задания вершин
		private bool ParseCCW()
		{
			return ParseBool();
		}
		//Текстурные координаты
		private Point2DF[] ParseTexCoord()
		{
			SkipTokenWithDEF("TextureCoordinate");
			SkipToken("{");
			SkipToken("point");
			Point2DF[] points = ParsePoints2D();
			SkipToken("}");
			return points;
		}
		//Нормали
		private Vector3D[] ParseNormal()
		{
			SkipTokenWithDEF("Normal");
			SkipToken("{");
			SkipToken("vector");
			Vector3D[] normals = ParseVectors3D();
			SkipToken("}");
			return normals;
		}
		//============================
		//Индексы
		private uint[][] ParseIndexes()
		{
			SkipToken("[");
			ArrayList indexFaces = new ArrayList(1024);
			// Faces follow one another until "]". Each face ends with -1, and the comma between
			// faces is optional.
			while (Token != "]")
			{
				indexFaces.Add(ParseIndexFace());
				SkipTokenIfExist(",");
			}
			SkipToken("]");

			uint[][] res = new uint[indexFaces.Count][];
			indexFaces.CopyTo(res);
			return res;
		}
		private uint[][] ParseColorIndexes()
		{
			SkipToken("[");
			ArrayList indexFaces = new ArrayList(1024);
			// Tokens are skipped without being parsed. At end of input the loop stops on null, and
			// the SkipToken below then throws.
			while (Token != "]" && Token != null)
			{
				NextToken();
			}
			SkipToken("]");

			return new uint[indexFaces.Count][];
		}
		//Описание плоскости.
		private uint[] ParseIndexFace()
		{
			ArrayList indexes = new ArrayList();
			// "-1" has to be checked before ParseIndex, because UInt32.Parse would reject it. At
			// end of input the loop breaks, and SkipToken("-1") throws.
			while (Token != "-1")
			{
				if (Token == null) 
					break;
				indexes.Add(ParseIndex());
				SkipTokenIfExist(",");
			}
			SkipToken("-1");

			uint[] res = new uint[indexes.Count];
			indexes.CopyTo(res);
			return res;
		}
		//============================
		//точки
		private Point3DF[] ParsePoints3D()
		{
			ArrayList points = new ArrayList(1024);
			SkipToken("[");
			while (Token != "]")
			{
				points.Add(ParsePoint3D());
				SkipTokenIfExist(",");
			}
			SkipToken("]");
			Point3DF[] res = new Point3DF[points.Count];
			points.CopyTo(res);
			return res;
		}
		private Point3DF ParsePoint3D()
		{
			return new Point3DF(ParseFloat(), ParseFloat(), ParseFloat());
		}
		private Point2DF[] ParsePoints2D()
		{
			ArrayList points = new ArrayList(1024);
			SkipToken("[");
			// Accepts texture points with two or with three numbers. After the first pair, a third
			// number followed by a comma switches on isNeedSkipZ. For example, "[0 0 0, 1 0 0]"
			// gives (0,0) and (1,0), with each trailing 0 skipped. For "[0 0 1 0]" the third and
			// fourth numbers form the second point, (1,0).
			bool isNeedSkipZ = false;
			if (Token != "]")
			{
				points.Add(ParsePoint2D());
				if (Token != "]")
				{
					if (Token != ",")
					{
						float x = ParseFloat();
						if (Token == ",")
						{
							isNeedSkipZ = true;
							SkipToken(",");
						}
						else if (Token != "]")
						{
							float y = ParseFloat();
							points.Add(new Point2DF(x, y));
							SkipTokenIfExist(",");
						}
					}
					else
						SkipToken(",");
					while (Token != "]")
					{
						points.Add(ParsePoint2D());
						if (isNeedSkipZ) 
							ParseFloat();

						SkipTokenIfExist(",");			
					}
				}
			}
			SkipToken("]");
			Point2DF[] res = new Point2DF[points.Count];
			points.CopyTo(res);
			return res;
		}
		private Point2DF ParsePoint2D()
		{
			return new Point2DF(ParseFloat(), ParseFloat());
		}
		private Vector3D[] ParseVectors3D()
		{
			ArrayList vectors = new ArrayList(1024);
			SkipToken("[");
			while (Token != "]")
			{
				if (Token == null) break;
				vectors.Add(ParseVector3D());
				SkipTokenIfExist(",");
			}			
			SkipToken("]");
			Vector3D[] res = new Vector3D[vectors.Count];
			vectors.CopyTo(res);
			return res;
		}
		private Vector3D ParseVector3D()
		{
			return new Vector3D(ParseFloat(), ParseFloat(), ParseFloat());
		}
		//============================
		//числа
		private float ParseFloat()
		{
			float res;
			try
			{
				// InvariantInfo makes '.' the decimal separator whatever the current culture.
				res = System.Single.Parse(Token, System.Globalization.NumberFormatInfo.InvariantInfo);
			}
			catch(System.FormatException)
			{
				throw new ParserException("can't recognize double in \""+ Token+"\"");
			}
			catch(System.OverflowException)
			{
				throw new ParserException("double value too large \""+ Token+"\"");
			}
			// The token is consumed only after it parses.
			SkipToken(Token);
			return res;
		}
		private uint ParseIndex()
		{
			uint res;
			try
			{
				res = System.UInt32.Parse(Token);
			}
			catch(System.FormatException)
			{
				throw new ParserException("can't recognize uint in \""+ Token+"\"");
			}
			catch(System.OverflowException)
			{
				throw new ParserException("not uint value \""+ Token+"\"");
			}
			SkipToken(Token);
			return res;
		}
		private bool ParseBool()
		{
			bool res;
			try
			{
				// Boolean.Parse ignores letter case, so VRML's TRUE and FALSE are accepted.
				res = System.Boolean.Parse(Token);
			}
			catch(System.FormatException)
			{
				throw new ParserException("can't recognize bool in \""+ Token+"\"");
			}
			catch(System.OverflowException)
			{
				throw new ParserException("not bool value \""+ Token+"\"");
			}
			SkipToken(Token);
			return res;
		}
		//============================
		//VRML токены
		//Пропускает токен если он есть (при этом ошибки не возникает),
		private void SkipTokenIfExist(string expecedToken)
		{
			if (Token == expecedToken)
				SkipToken(expecedToken);
		}
		//Пропускает 1 токен если второй найден иначе ошибка
		private void SkipToken(string expecedToken)
		{
			// At end of input Token is null, so any expected token fails here.
			if (Token != expecedToken)
				throw new ParserException(@"""" + expecedToken + @""" expected but """ + 
					Token + @""" founded");
			NextToken();
		}
		//Пропускает первые 2 токена: первый без проверки второй c проверкой.
		private void SkipTokenWithDEF(string expecedToken)
		{
			// The name that follows DEF is skipped without any check.
			if (Token =="DEF")
			{
				SkipToken("DEF");
				SkipToken(Token);
			}
			SkipToken(expecedToken);
		}
		//============================
		//Инициализация парсера
		private void Init(string wrml)
		{
			// Parse creates a fresh struct each time, and this resets its state. NextChar
			// positions the enumerator on the first character. SkipSpace passes leading whitespace
			// and comments, and NextToken loads the first token.
			m_end = false;
			m_enumerator = wrml.GetEnumerator();
			NextChar();
			SkipSpace();
			NextToken();
		}
		//============================
		//Символы.
		private char Char { get { return Enumerator.Current; } }
		//переход к следующему символу
		private void NextChar()
		{
			m_end = !Enumerator.MoveNext();
		}
		//Пропуск пробелов.
		private void SkipSpace()
		{
			while (!End && IsSpace(Char))
				NextChar();
			// '#' starts a comment that runs to the end of the line. The recursive call handles
			// further whitespace and comment lines that follow.
			if (!End && IsComent(Char))
			{
				NextChar();
				while (!End && !IsEOL(Char))
					NextChar();
				SkipSpace();
			}
		}
		//============================
		//набор символов образующий слово
		private string Token
		{
			get { return m_token; }
		}
		//считывание следующего слова
		private void NextToken()
		{
			// A null token marks the end of input for the loops that test Token.
			if (End)
			{
				m_token = null;
				return;
			}
			// The character is read before NextChar moves the enumerator on.
			char ch = Char;
			NextChar();
			if (IsToken(ch))
			{
				StringBuilder token = new StringBuilder(16);
				token.Append(ch);
				while (!End && IsToken(Char))
				{
					token.Append(Char);
					NextChar();
				}
				SkipSpace();
				m_token = token.ToString();
			}
			else
			{
				// Any other character, such as '{', '[' or ',', becomes a one-character token.
				SkipSpace();
				m_token = ch.ToString();
			}
		}
		//============================
		//Вспомагательные методы
		//символ является началом комментария
		private static bool IsComent(char ch)
		{
			return (ch == '#');
		}
		//символ - конец строки
		private static bool IsEOL(char ch)
		{
			return ch == '\n' || ch == '\r';
		}
		//символ является пробельным
		private static bool IsSpace(char ch)
		{
			// Every control character and the space count as whitespace.
			return ch <= ' ';
		}
		//является ли символ ascii кодом буквы или цифры
		private static bool IsToken(char ch)
		{
			// Signs, '.' and digits belong to tokens, so "-1" and "1.5e+3" each come out as one
			// token.
			if ('a' <= ch && ch <= 'z') return true;
			if ('A' <= ch && ch <= 'Z') return true;
			if ('0' <= ch && ch <= '9') return true;
			if (ch == '_') return true;
			if (ch == '+') return true;
			if (ch == '-') return true;
			if (ch == '.') return true;
			return false;
		}

		private System.CharEnumerator Enumerator
		{
			get { return m_enumerator; }
		}
		private bool End
		{
			get { return m_end;}
		}
		/// <summary>
		/// This is the current lookahead token, and it is null once the input is used up.
		/// </summary>
		private string m_token;
		private System.CharEnumerator m_enumerator;
		private bool m_end;
		#endregion // parser
	}
}

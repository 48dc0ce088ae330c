/// <summary>
/// Packs boolean flags and small unsigned fields into one int; the field accessors read or write
/// useBit bits starting at bit, lowest bit first.
/// </summary>
public class Bitmap
{
	private int bitmap_;
	
	public Bitmap()
	{
	}
	
	public int getValue( )
	{
		return this.bitmap_;
	}
	
	public void setValue( int value )
	{
		this.bitmap_ = value;
	}
	
	public void setFlg( int bit, bool en )
	{
		if( en ){
			this.bitmap_ |= (1<<(bit&31));
		} else {
			this.bitmap_ &= ~(1<<(bit&31));
		}
	}
	
	public bool getFlg( int bit )
	{	
		if( (this.bitmap_ & (1<<bit)) != 0 ){
			return true;
		}
		return false;
	}
	
	public int getValue( int bit, int useBit )
	{
		int rc = 0;
		for( int i=0;i<useBit;i++ ){
			if( this.getFlg( bit + i ) ){
				rc += 1<<(i&31);
			}
		}
		return rc;
	}
	
	/// <summary>
	/// Clears the field, then writes val's low bits into it: setValue(5, 4, 3) sets bits 4, 5 and 6
	/// to 1, 0 and 1, and getValue(4, 3) then returns 5.
	/// </summary>
	public void setValue( int val, int bit, int useBit )
	{
		for( int i=0;i<useBit;i++ ){
			this.setFlg( bit + i, false );
		}
		if( val != 0){
			// 結果が0だったら一つもbitが立っていないルートに来ているから
			// ひっくり返すのはやめよう
			for( int i=0;i<useBit;i++ ){
				this.setFlg( bit + i, false );
			}			
			for( int i=0;i<useBit;i++ ){
				this.setFlg( bit + i, val % 2 == 0 ? false: true );			
				val /= 2;
				if( val < 0)
					break;
			}
		}
	}	
}
